/*
 * Plane helpers that use only x and y: a point-in-polygon test, the bounding box, the polygon area
 * by the shoelace sum and the distance from a point to a segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class Geometry
{
	private const float borderTolerance = 1e-4f;

	public bool IsInside(List<Vector3> poly, Vector3 p)
	{
		return IsInside(poly, p, true);
	}

	public bool IsInside(List<Vector3> poly, Vector3 p, bool onBorder)
	{
		if (poly == null || poly.Count < 3)
			return false;

		bool inside = false;
		for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
		{
			Vector3 a = poly[j];
			Vector3 b = poly[i];
			// A point within 1e-4 of any edge returns onBorder at once, without the ray test.
			if (DistanceToSegment(p, a, b) <= borderTolerance)
				return onBorder;
			// Counts the edges crossed by a ray running right from p; an odd count means inside.
			// The first test ensures a.y differs from b.y, so the division is finite.
			if ((b.y > p.y) != (a.y > p.y) && p.x < (a.x - b.x) * (p.y - b.y) / (a.y - b.y) + b.x)
				inside = !inside;
		}
		return inside;
	}

	public Rect BoundingBox(List<Vector3> points)
	{
		if (points == null || points.Count == 0)
			return new Rect(0, 0, 0, 0);

		float minX = points[0].x, maxX = points[0].x;
		float minY = points[0].y, maxY = points[0].y;
		foreach (Vector3 p in points)
		{
			minX = Mathf.Min(minX, p.x);
			maxX = Mathf.Max(maxX, p.x);
			minY = Mathf.Min(minY, p.y);
			maxY = Mathf.Max(maxY, p.y);
		}
		return new Rect(minX, minY, maxX - minX, maxY - minY);
	}

	public float Area(Vector3[] points)
	{
		if (points == null || points.Length < 3)
			return 0;

		float area = 0;
		for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			area += points[j].x * points[i].y - points[i].x * points[j].y;
		// Taking the absolute value makes either winding give a positive area: the unit square
		// gives 1.
		return Mathf.Abs(area) / 2;
	}

	public float DistanceToSegment(Vector3 p, Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x, dy = b.y - a.y;
		float len = dx * dx + dy * dy;
		// t is p's projection onto the segment, clamped to its ends; a zero-length segment gives
		// the distance to a.
		float t = len > 0 ? Mathf.Clamp01(((p.x - a.x) * dx + (p.y - a.y) * dy) / len) : 0;
		float ex = a.x + dx * t - p.x, ey = a.y + dy * t - p.y;
		return Mathf.Sqrt(ex * ex + ey * ey);
	}
}
