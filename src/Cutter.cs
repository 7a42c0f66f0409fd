/*
 * Splits a polygon outline in two along the line between two border points. CutBox takes the edge
 * nearest each point and walks the outline forward from one point's edge to the other's, once in
 * each direction, which gives the two pieces. The boxes of the returned CutResult stay null when
 * the points are closer than tolerance, both fall on the same edge, or either piece has under
 * three vertices or almost no area.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cutter
{
	public class CutResult
	{
		public List<Vector3> box1;
		public List<Vector3> box2;
	}

	private const float tolerance = 1e-3f;
	private Geometry geometry = new Geometry();

	public CutResult CutBox(List<Vector3> outline, Vector3 a, Vector3 b)
	{
		CutResult result = new CutResult();
		if (outline == null || outline.Count < 3 || Distance(a, b) <= tolerance)
			return result;

		int ea = NearestEdge(outline, a);
		int eb = NearestEdge(outline, b);
		if (ea == eb)
			return result;

		List<Vector3> box1 = Walk(outline, a, ea, b, eb);
		List<Vector3> box2 = Walk(outline, b, eb, a, ea);

		float total = geometry.Area(outline.ToArray());
		// A piece counts as empty below a hundred-thousandth of the whole: an outline of area 100
		// rejects pieces of 0.001 or less.
		float min = total * 1e-5f;
		if (box1.Count < 3 || box2.Count < 3 || geometry.Area(box1.ToArray()) <= min || geometry.Area(box2.ToArray()) <= min)
			return result;

		result.box1 = box1;
		result.box2 = box2;
		return result;
	}

	// from, the vertices from the end of edge fromEdge to the start of edge toEdge, then to
	private List<Vector3> Walk(List<Vector3> outline, Vector3 from, int fromEdge, Vector3 to, int toEdge)
	{
		int n = outline.Count;
		List<Vector3> box = new List<Vector3>();
		box.Add(from);
		for (int i = (fromEdge + 1) % n; ; i = (i + 1) % n)
		{
			Vector3 v = outline[i];
			// Outline vertices within tolerance of the cut points are dropped, so a cut through a
			// corner does not duplicate it.
			if (Distance(v, from) > tolerance && Distance(v, to) > tolerance)
				box.Add(v);
			if (i == toEdge)
				break;
		}
		box.Add(to);
		return box;
	}

	private int NearestEdge(List<Vector3> outline, Vector3 p)
	{
		int best = 0;
		float bestDistance = float.MaxValue;
		for (int i = 0; i < outline.Count; i++)
		{
			float d = geometry.DistanceToSegment(p, outline[i], outline[(i + 1) % outline.Count]);
			if (d < bestDistance)
			{
				bestDistance = d;
				best = i;
			}
		}
		return best;
	}

	private static float Distance(Vector3 a, Vector3 b)
	{
		float dx = a.x - b.x, dy = a.y - b.y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}
}
