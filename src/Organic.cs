/*
 * Runs a board mode where a swipe cuts the square play area in two and discards the smaller piece,
 * destroying any ball caught in it and counting each as a perfect. If every ball is in the smaller
 * piece, the larger piece is discarded instead. SetupGame builds the square and starts the balls,
 * and each Cut narrows verts and calls UpdateProgress. UpdateProgress calls LevelDone once half
 * the starting area is gone or no ball is left. Flushed then scores the level, and LoadNextlevel
 * raises the speed and blocks touch; BoardScaled re-enables touch, resets the area baseline, adds
 * a ball and restarts every ball.
 */
using System.Collections.Generic;


using UnityEngine;

public class Organic: GameBoard
{
	public override string ModeName
	{
		get
		{
			return "organic";
		}
	}

	private float ballSpeed = 2f;

	private int myStartingLives = 3;

	private int levelCuts;

	private float areaAtlevelStart;

	protected override void SetupGame()
	{
		foreach (BallController b in _balls)
		{
			b.transform.localPosition = Vector3.zero;
			b.BeginMove(ballSpeed);
		}

		// The side is the smaller of 56% of screen height and 95% of width; for a 6 by 10 screen,
		// 5.6 against 5.7 gives a 5.6 square.
		float ht = ScreenSize.y * 0.56f;
		float wt = ScreenSize.x * 0.95f;

		if (ht < wt)
		{
			wt = ht;
		}
		else if (wt < ht)
		{
			ht = wt;
		}


		verts = new List<Vector3>(new Vector3[]
			{
				new Vector3(-wt / 2, -ht / 2, _transform.position.z),
				new Vector3(-wt / 2, ht / 2, _transform.position.z),
				new Vector3(wt / 2, ht / 2, _transform.position.z),
				new Vector3(wt / 2, -ht / 2, _transform.position.z)
			});

		_backAlpha.vertices = verts;
		_backAlpha.Draw(true);

		// Baseline for UpdateProgress, which measures how much of this area has been cut away.
		areaAtlevelStart = _fill.Area();
		levelCuts = 0;
		perfects = 0;
		lives = myStartingLives;
		score = 0;
	}

	protected override void SetupObjects()
	{
		base.SetupObjects();

		CreateBalls(1);
	}

	private void CreateBalls(int count)
	{
		if (_balls == null)
		{
			_balls = new List<BallController>();
		}
		Vector2 pos = Vector2.zero;
		// New balls start where the first existing ball is, or at the origin when there is none.
		if (_balls.Count > 0)
		{
			pos = _balls[0].transform.position;
		}
		for (int i = 0; i < count; i++)
		{
			BallController c = CreateBall("ball");
			c.transform.position = pos;
			_balls.Add(c);
		}
	}

	public override void Cut(Vector3 cut1, Vector3 cut2)
	{
		base.Cut(cut1, cut2);
		Cutter.CutResult r = cutter.CutBox(verts, cut1, cut2);

		// A cut that does not split the shape into two pieces changes nothing.
		if (r.box1 == null || r.box2 == null)
		{

			return;
		}
		List<int> deleatedBalls = new List<int>();

		List<Vector3> cutBox;
		List<Vector3> aliveBox;

		if (geometry.Area(r.box1.ToArray()) < geometry.Area(r.box2.ToArray()))
		{
			cutBox = r.box1;
			aliveBox = r.box2;
		}
		else
		{
			cutBox = r.box2;
			aliveBox = r.box1;
		}

		for (int i = 0; i < _balls.Count; i++)
		{
			if (geometry.IsInside(cutBox, _balls[i].transform.position, false))
			{
				deleatedBalls.Add(i);
			}
		}

		// If every ball is inside the smaller piece, that piece is kept and the larger one
		// discarded, so no ball is destroyed.
		if (deleatedBalls.Count == _balls.Count)
		{
			List<Vector3> temp = cutBox;
			cutBox = aliveBox;
			aliveBox = temp;
			deleatedBalls.Clear();
		}
		else 
		{
			for (int i = 0; i < deleatedBalls.Count; i++)
			{
				// Indices were collected in ascending order, so after i removals each later index
				// has shifted down by i.
				_balls[deleatedBalls[i] - i].DestroySweet();
				_balls.RemoveAt(deleatedBalls[i] - i);
				perfects++;
			}
		}

		ParticleEffect(cutBox, geometry.BoundingBox(verts));
		verts = aliveBox;

		UpdateProgress();

		levelCuts++;
	}

	protected override void UpdateProgress()
	{
		// Removed fraction of the starting area, doubled: from 10 down to 6 gives 0.8; down to 4
		// gives 1.2, which is capped at 1 and ends the level.
		float now = areaAtlevelStart - _fill.Area();
		float p = now / areaAtlevelStart;
		p *= 2;
		progress = p <= 1 ? p : 1;

		if (_balls.Count < 1)
		{
			progress = 1;
			p = 1;
		}

		if (p >= 1)
		{
			LevelDone();
		}
	}

	public override void Flushed()
	{
		base.Flushed();

		if (_balls == null)
		{
			return;
		}

		foreach (BallController b in _balls)
		{
			b.StopMove();

		}
		score += 1;
		// A perfect is counted when the level took at most one cut; blade hits also add to
		// levelCuts.
		if (levelCuts <= 1)
		{
			perfects++;
		}

		areaAtlevelStart = _fill.Area();
		levelCuts = 0;

		LoadNextlevel();
	}


	private void LoadNextlevel()
	{
		_backAlpha.vertices = new List<Vector3>();

		float unitsToIncrease = _scaler.ScaleUp(verts);
		Debug.Log("Speed up Units: " + unitsToIncrease);

		// Speed grows by a quarter of what ScaleUp returns and is kept within 3 to 10; from 2 with
		// 4 units it becomes 3.
		ballSpeed += unitsToIncrease * 0.25f;
		if (ballSpeed > 10)
		{
			ballSpeed = 10;
		}
		if (ballSpeed < 3)
		{
			ballSpeed = 3;
		}

		GameController.Instance.canTouch = false;
	}

	public override void BoardScaled()
	{
		GameController.Instance.canTouch = true;
		progress = 0;
		
		areaAtlevelStart = _fill.Area();

		// One ball is added each time the board scales, so the ball count grows by one per level.
		CreateBalls(1);

		foreach (BallController b in _balls)
		{
			b.BeginMove(ballSpeed);
		}

		base.BoardScaled();
	}

	public override bool BallCollideWithBlade(GameObject ball)
	{
		base.BallCollideWithBlade(ball);

		// Each blade hit costs a life; at zero the ball is hidden and false is returned.
		lives--;
		levelCuts++;
		if (lives <= 0)
		{
			HideBall(ball);
			return false;
		}

		return true;
	}

	public override void reFill()
	{
		base.reFill();
		lives = myStartingLives;
		perfects = 0;
		foreach (BallController b in _balls)
		{
			b.BeginMove(ballSpeed);
		}
	}

	public override SlicerGenerator GetSlicerGen()
	{
		GameObject sliceGen = new GameObject();
		sliceGen.transform.parent = _transform;
		return sliceGen.AddComponent<ArcadeSlicerGenerator>();
	}
}
