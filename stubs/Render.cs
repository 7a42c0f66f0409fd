// Stand-in for the Unity engine: sprites, renderers, lines, meshes, particles, animators and audio; they only keep state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name) { this.name = name; bounds.size = Vector3.one; }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>
		/// The box here is always centred on the origin, unlike Unity, whose renderer bounds are
		/// world-space and sit around the object's position.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds { size = new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0) };
			}
		}
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] points = new Vector3[0];
		public bool useWorldSpace = true;
		public bool loop;
		public float widthMultiplier = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
		public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
	}

	public class Mesh : Object
	{
		private Vector3[] _vertices = new Vector3[0];
		public int[] triangles = new int[0];

		// as in Unity, vertices fewer than the triangles reference are refused
		public Vector3[] vertices
		{
			get { return _vertices; }
			set
			{
				if (System.Array.Exists(triangles, t => t >= value.Length))
					Debug.LogError("Mesh.vertices is too small.");
				else
					_vertices = value;
			}
		}

		public void Clear()
		{
			_vertices = new Vector3[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float duration = 1;
		private float playedAt = float.NegativeInfinity;
		public bool isStopped { get { return Time.time - playedAt >= duration; } }
		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = float.NegativeInfinity; }
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// This stub only prints the object's name, unlike Unity, which plays the assigned clip.
		/// </summary>
		public void Play() { Player.print("sound: " + name); }
	}
}
