/*
 * Renders a polygon as a mesh. The first Draw adds a MeshFilter and MeshRenderer. Each Draw stores
 * the vertices, turned into local space when worldSpace is set, and the Triangulator's indices.
 * After the first Draw, each assignment to vertices redraws with the last space setting. Area sums
 * the areas of the drawn triangles.
 */
using System.Collections.Generic;
using UnityEngine;

// the polygon filled by a mesh of triangles
public class FillPolygon : MonoBehaviour
{
	private List<Vector3> _vertices = new List<Vector3>();
	private MeshFilter filter;
	private bool worldSpace = true;

	public List<Vector3> vertices
	{
		get { return _vertices; }
		set
		{
			_vertices = value;
			if (filter != null)
				Draw(worldSpace);
		}
	}

	public void Draw(bool worldSpace)
	{
		if (filter == null)
		{
			filter = gameObject.AddComponent<MeshFilter>();
			gameObject.AddComponent<MeshRenderer>();
			filter.mesh = new Mesh();
		}
		this.worldSpace = worldSpace;

		Vector3[] points = new Vector3[_vertices.Count];
		for (int i = 0; i < points.Length; i++)
			points[i] = worldSpace ? transform.InverseTransformPoint(_vertices[i]) : _vertices[i];
		// Clearing first keeps the old triangle indices from pointing past a shorter new vertex
		// array while the vertices are assigned.
		filter.mesh.Clear();
		filter.mesh.vertices = points;
		filter.mesh.triangles = new Triangulator(_vertices).Triangulate();
	}

	// the area of the drawn triangles
	public float Area()
	{
		if (filter == null)
			return 0;
		Vector3[] v = filter.mesh.vertices;
		int[] t = filter.mesh.triangles;
		float area = 0;
		for (int i = 0; i + 2 < t.Length; i += 3)
		{
			Vector3 ab = v[t[i + 1]] - v[t[i]];
			Vector3 ac = v[t[i + 2]] - v[t[i]];
			// Half the absolute cross product of two edges gives the area, whatever the triangle's
			// winding.
			area += Mathf.Abs(ab.x * ac.y - ab.y * ac.x) / 2;
		}
		return area;
	}
}
