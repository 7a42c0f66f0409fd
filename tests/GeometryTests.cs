using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GeometryTests
	{
		private Geometry geometry = new Geometry();
		private Cutter cutter = new Cutter();

		private static List<Vector3> Square()
		{
			return new List<Vector3> { new Vector3(-2, -2), new Vector3(-2, 2), new Vector3(2, 2), new Vector3(2, -2) };
		}

		private float[] CutAreas(Vector3 a, Vector3 b)
		{
			Cutter.CutResult r = cutter.CutBox(Square(), a, b);
			return new[] { geometry.Area(r.box1.ToArray()), geometry.Area(r.box2.ToArray()), r.box1.Count, r.box2.Count };
		}

		[Fact]
		public void CutSplitsSquare()
		{
			Assert.Equal(new float[] { 8, 8, 4, 4 }, CutAreas(new Vector3(0, -2), new Vector3(0, 2)));
			Assert.Equal(new float[] { 2, 14, 3, 5 }, CutAreas(new Vector3(-2, 0), new Vector3(0, 2)));
			Assert.Equal(new float[] { 8, 8, 3, 3 }, CutAreas(new Vector3(-2, -2), new Vector3(2, 2)));
			Assert.Equal(new float[] { 4, 12, 3, 4 }, CutAreas(new Vector3(-2, 2), new Vector3(2, 0)));
		}

		[Fact]
		public void CutOnOneEdgeGivesNullBoxes()
		{
			Cutter.CutResult r = cutter.CutBox(Square(), new Vector3(-2, -1), new Vector3(-2, 1));
			Assert.Null(r.box1);
			Assert.Null(r.box2);
			r = cutter.CutBox(Square(), new Vector3(-2, 2), new Vector3(-2, 0));
			Assert.Null(r.box1);
			Assert.Null(r.box2);
		}

		[Fact]
		public void IsInsideHonoursBorderFlag()
		{
			Assert.True(geometry.IsInside(Square(), new Vector3(0, 0)));
			Assert.True(geometry.IsInside(Square(), new Vector3(2, 1)));
			Assert.False(geometry.IsInside(Square(), new Vector3(2, 1), false));
			Assert.False(geometry.IsInside(Square(), new Vector3(3, 0)));
		}

		[Fact]
		public void FillRedrawsWithFewerVertices()
		{
			FillPolygon fill = new GameObject().AddComponent<FillPolygon>();
			fill.vertices = Square();
			fill.Draw(true);
			fill.vertices = new List<Vector3> { new Vector3(-2, -2), new Vector3(-2, 0), new Vector3(0, -2) };
			Assert.Equal(2, fill.Area());
			fill.vertices = new List<Vector3>();
			Assert.Equal(0, fill.Area());
		}

		[Fact]
		public void QuadraticEasing()
		{
			AnimatorHandler.Ease inOut = Easing.GetEase(AnimatorHandler.Style.QuadraticInOut);
			Assert.Equal(new float[] { 0, 0.5f, 1 }, new[] { inOut(0, 0, 1, 2), inOut(1, 0, 1, 2), inOut(2, 0, 1, 2) });
			Assert.Equal(0.25f, Easing.GetEase(AnimatorHandler.Style.QuadraticIn)(1, 0, 1, 2));
		}
	
		[Fact]
		public void BladeEndStopsAtTheBorder()
		{
			StrokePolygon border = new GameObject().AddComponent<StrokePolygon>();
			border.vertices = Square();
			Vector3 passed = new Vector3(-2.3f, 0), short_ = new Vector3(-1, 0);
			Assert.True(border.isCollission(ref passed, Vector3.zero, Blade.Direction.Left));
			Assert.Equal(new Vector3(-2, 0), passed);
			Assert.False(border.isCollission(ref short_, Vector3.zero, Blade.Direction.Left));
			Assert.Equal(new Vector3(-1, 0), short_);
		}
	}
}
