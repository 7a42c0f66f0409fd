/*
 * Draws the vertices as a LineRenderer, added in Awake, and copies colour, material, sorting,
 * width and looping onto it on each redraw. Assigning vertices or calling SetWidth redraws;
 * changing the public fields takes effect only at the next redraw. isCollission casts a ray in one
 * of four axis directions against the line's segments.
 */
using System.Collections.Generic;
using UnityEngine;

// a line drawn through the vertices
public class StrokePolygon : MonoBehaviour
{
	public bool loop = true;
	public Color color = Color.white;
	public Material material;
	public bool useWorldSpace = true;
	public string sortingLayer = "Default";
	public int sortingOrder;

	private float width = 0.1f;
	private List<Vector3> _vertices = new List<Vector3>();
	private LineRenderer line;

	public List<Vector3> vertices
	{
		get { return _vertices; }
		set
		{
			_vertices = value;
			Draw();
		}
	}

	void Awake()
	{
		line = gameObject.AddComponent<LineRenderer>();
	}

	public void SetWidth(float w)
	{
		width = w;
		Draw();
	}

	private void Draw()
	{
		line.useWorldSpace = useWorldSpace;
		line.loop = loop;
		line.startColor = color;
		line.endColor = color;
		line.material = material;
		line.sortingLayerName = sortingLayer;
		line.sortingOrder = sortingOrder;
		line.widthMultiplier = width;
		line.positionCount = _vertices.Count;
		line.SetPositions(_vertices.ToArray());
	}

	// p moves from "from" along dir: once it reaches the line it is put where it meets it
	public bool isCollission(ref Vector3 p, Vector3 from, Blade.Direction dir)
	{
		Vector3 d = Vector3.zero;
		if (dir == Blade.Direction.Left) d.x = -1;
		else if (dir == Blade.Direction.Right) d.x = 1;
		else if (dir == Blade.Direction.Top) d.y = 1;
		else d.y = -1;

		float hit = float.MaxValue;
		int n = _vertices.Count;
		// An open line skips the closing segment from the last vertex back to the first.
		for (int i = 0; i < (loop ? n : n - 1); i++)
		{
			Vector3 a = _vertices[i];
			Vector3 e = _vertices[(i + 1) % n] - a;
			float den = d.x * e.y - d.y * e.x;
			if (Mathf.Abs(den) < 1e-6f)
				continue;
			// Solves from + d * t = a + e * s with cross products. From (0,0) going Right against
			// the edge (2,-1)–(2,1), den is 2, t is 2 and s is 0.5, a hit two units away at the
			// edge's middle.
			float t = ((a.x - from.x) * e.y - (a.y - from.y) * e.x) / den;
			float s = ((a.x - from.x) * d.y - (a.y - from.y) * d.x) / den;
			if (t >= -1e-4f && s >= -1e-4f && s <= 1 + 1e-4f && t < hit)
				hit = t;
		}

		// The result is false when no segment is hit or p has not yet moved as far as the nearest
		// hit along d; otherwise p is moved onto the hit point.
		if (hit == float.MaxValue || (p - from).x * d.x + (p - from).y * d.y < hit)
			return false;
		p = from + d * hit;
		return true;
	}
}
