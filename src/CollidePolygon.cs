/*
 * Keeps an EdgeCollider2D on the same object in step with a vertex list. Draw adds the collider
 * once and sets its trigger flag, half-width radius, space and looping; each later assignment to
 * vertices rebuilds the points. Before Draw, assigning vertices only stores them.
 */
using System.Collections.Generic;
using UnityEngine;

// an edge collider through the vertices
public class CollidePolygon : MonoBehaviour
{
	public bool isTrigger;

	private List<Vector3> _vertices = new List<Vector3>();
	private EdgeCollider2D edge;
	private bool worldSpace;
	private bool loop;

	public List<Vector3> vertices
	{
		get { return _vertices; }
		set
		{
			_vertices = value;
			if (edge != null)
				UpdateEdge();
		}
	}

	public void Draw(bool worldSpace, float width, bool loop)
	{
		if (edge == null)
			edge = gameObject.AddComponent<EdgeCollider2D>();
		this.worldSpace = worldSpace;
		this.loop = loop;
		edge.isTrigger = isTrigger;
		edge.edgeRadius = width / 2;
		UpdateEdge();
	}

	private void UpdateEdge()
	{
		// Looping repeats the first vertex to close the outline, so 4 vertices give 5 points.
		int count = _vertices.Count > 0 && loop ? _vertices.Count + 1 : _vertices.Count;
		Vector2[] points = new Vector2[count];
		for (int i = 0; i < count; i++)
		{
			Vector3 v = _vertices[i % _vertices.Count];
			points[i] = worldSpace ? transform.InverseTransformPoint(v) : v;
		}
		edge.points = points;
	}
}
