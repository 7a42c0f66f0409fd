/*
 * Runs a one-ball, one-life board mode where each level must be finished with a single cut that
 * removes at least half of the square. Cut keeps the piece that holds the ball and calls
 * UpdateProgress. UpdateProgress always calls LevelDone and flags the game as over when less than
 * half was removed. Flushed then either finishes the game or scores the level and scales the board
 * up through LoadNextlevel. BoardScaled re-enables touch, restarts the ball and resets the area
 * baseline.
 */
using System.Collections.Generic;
using UnityEngine;

public class Perfect : GameBoard
{
	public override string ModeName
	{
		get
		{
			return "perfect";
		}
	}

	private float ballSpeed = 2f;

	private int myStartingLives = 1;

	private int levelCuts;

	private float areaAtlevelStart;

	private bool gameEnd;

	protected override void SetupGame()
	{
		_balls[0].transform.localPosition = Vector3.zero;
		// Speed restarts at 3 on each new game, whatever earlier levels reached.
		ballSpeed = 3;
		_balls[0].BeginMove(ballSpeed);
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

		areaAtlevelStart = _fill.Area();
		gameEnd = false;
		levelCuts = 0;
		perfects = 0;
		lives = myStartingLives;
		score = 0;

		GameController.Instance.canTouch = true;
	}

	protected override void SetupObjects()
	{
		base.SetupObjects();

		_balls = new List<BallController>();
		_balls.Add(CreateBall("ball"));
	}

	public override void Cut(Vector3 cut1, Vector3 cut2)
	{
		base.Cut(cut1, cut2);
		Cutter.CutResult r = cutter.CutBox(verts, cut1, cut2);

		if (r.box1 == null || r.box2 == null)
		{
			
			return;
		}
		// If the ball is in neither piece, verts stays as it was, but progress is still checked.
		if (geometry.IsInside(r.box1, _balls[0].transform.position, true))
		{
			Debug.Log("Box1");	
			ParticleEffect(r.box2, geometry.BoundingBox(verts));
			verts = r.box1;

		}
		else if (geometry.IsInside(r.box2, _balls[0].transform.position, true))
		{
			Debug.Log("Box2");
			ParticleEffect(r.box1, geometry.BoundingBox(verts));
			verts = r.box2;
		}

		UpdateProgress();

		levelCuts++;
	}

	protected override void UpdateProgress()
	{
		// Removed fraction doubled: from 10 down to 6 gives 0.8, which is below 1 and ends the
		// game; down to 5 gives exactly 1, and the run continues.
		float now = areaAtlevelStart - _fill.Area();
		float p = now / areaAtlevelStart;
		p *= 2;
		progress = p <= 1 ? p : 1;

		LevelDone();

		if( p < 1)
		{
			lives = 0;
			gameEnd = true;
		}
	}

	public override void Flushed()
	{
		base.Flushed();

		if (_balls == null)
		{
			return;
		}

		_balls[0].StopMove();

		if (gameEnd)
		{
			GameController.Instance.FinishGame("尺寸不合格.");
			return;
		}

		score += 1;

		levelCuts = 0;

		LoadNextlevel();
	}


	private void LoadNextlevel()
	{
		_backAlpha.vertices = new List<Vector3>();

		float unitsToIncrease = _scaler.ScaleUp(verts);
		Debug.Log("Speed up Units: " + unitsToIncrease);

		// Speed grows by a quarter of ScaleUp's result and is clamped to 3 to 10.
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

		if (_balls != null)
		{
			_balls[0].BeginMove(ballSpeed);
		}
		progress = 0;
		areaAtlevelStart = _fill.Area();
		base.BoardScaled();
	}

	public override bool BallCollideWithBlade(GameObject ball)
	{
		base.BallCollideWithBlade(ball);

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
		gameEnd = false;
		lives = myStartingLives;
		perfects = 0;
		_balls[0].BeginMove(ballSpeed);
	}

	public override SlicerGenerator GetSlicerGen()
	{
		GameObject sliceGen = new GameObject();
		sliceGen.transform.parent = _transform;
		return sliceGen.AddComponent<PerfectSlicerGenerator>();
	}
}
