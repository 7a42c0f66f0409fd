// Stand-in for the Unity engine: a little 2D physics, moving bodies, bouncing circles off edges and reporting triggers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float angularDrag;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
		public virtual bool OverlapPoint(Vector2 p) { return false; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float worldRadius { get { return radius * Mathf.Abs(transform.lossyScale.x); } }
		public override bool OverlapPoint(Vector2 p) { return ((Vector2)transform.position - p).magnitude <= worldRadius; }
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		public float edgeRadius;
	}

	public static class Physics2D
	{
		private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Moves bodies by velocity alone; unlike Unity, this stub applies no gravity, no angular
		/// drag and no contacts between bodies.
		/// </summary>
		internal static void Simulate(float dt)
		{
			EdgeCollider2D[] edges = Object.FindObjectsOfType<EdgeCollider2D>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.Rotate(0, 0, body.angularVelocity * dt);
				CircleCollider2D circle = body.GetComponent<CircleCollider2D>();
				if (circle == null) continue;
				foreach (EdgeCollider2D edge in edges)
				{
					bool hit = Collide(body, circle, edge);
					if (!hit) touching.Remove((circle, edge));
					else if (edge.isTrigger && touching.Add((circle, edge)))
					{
						// Only trigger entry is reported here; Unity also sends OnTriggerExit2D
						// and, for solid edges, OnCollisionEnter2D.
						Player.Message(edge.gameObject, "OnTriggerEnter2D", circle);
						Player.Message(body.gameObject, "OnTriggerEnter2D", edge);
					}
				}
			}
		}

		private static bool Collide(Rigidbody2D body, CircleCollider2D circle, EdgeCollider2D edge)
		{
			bool hit = false;
			float r = circle.worldRadius + edge.edgeRadius;
			for (int i = 0; i + 1 < edge.points.Length; i++)
			{
				Vector2 a = edge.transform.TransformPoint(edge.points[i]), b = edge.transform.TransformPoint(edge.points[i + 1]);
				Vector2 c = body.transform.position, ab = b - a;
				float len = ab.x * ab.x + ab.y * ab.y;
				float t = len == 0 ? 0 : Mathf.Clamp01(((c.x - a.x) * ab.x + (c.y - a.y) * ab.y) / len);
				Vector2 d = c - (a + ab * t);
				float dist = d.magnitude;
				if (dist >= r) continue;
				hit = true;
				if (edge.isTrigger || dist == 0) continue;
				Vector2 n = d * (1 / dist);
				body.transform.position += (Vector3)(n * (r - dist));
				float vn = body.velocity.x * n.x + body.velocity.y * n.y;
				if (vn < 0) body.velocity = body.velocity - n * (2 * vn);
			}
			return hit;
		}
	}
}
