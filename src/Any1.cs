/*
 * Runs a mode where a square shape is cut by blades while one moving ball has to stay inside the
 * part that is kept. Each cut keeps the piece holding the ball, and the level ends once half of
 * the starting area is gone. Flushed then scores the level, stops the ball and has the scaler
 * enlarge the shape, which also raises the ball's speed. BoardScaled restarts the ball and resets
 * progress. A blade hitting the ball costs a life.
 */
using System.Collections.Generic;
using UnityEngine;

// this is the game in which we have to Cut Shapes with blades with cutting .
// there is also the balls here with shape we have to save the balls
public class Any1 : GameBoard
{


	private int levelCuts = 0;
	private float areaAtlevelStart = 0;
	float ballSpeed = 2f;

	int myStartingLives = 3;

	public override string ModeName { get { return "any one"; } }

	protected override void SetupGame()
	{
		_balls[0].transform.localPosition = Vector3.zero;
		ballSpeed = 3;
		_balls[0].BeginMove(ballSpeed);

		// The square's side is the smaller of 56% of the screen height and 95% of its width; e.g.
		// a 10 by 6 screen gives h 3.36 and w 9.5, so both become 3.36.
		float h = ScreenSize.y * 0.56f;
		float w = ScreenSize.x * 0.95f;
		if ( h < w )
			w = h;
		else if ( w < h )
			h = w;
		verts = new List<Vector3>
		{
			new Vector3(-w / 2,-h / 2,_transform.position.z),
			new Vector3(-w / 2,h / 2,_transform.position.z),
			new Vector3(w / 2,h / 2,_transform.position.z),
			new Vector3(w / 2,-h / 2,_transform.position.z)
		};

		_backAlpha.vertices = verts;
		_backAlpha.Draw( true );
		areaAtlevelStart = _fill.Area();
		levelCuts = 0;
		perfects = 0;

		lives = myStartingLives;
		score = 0;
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

		Cutter.CutResult result = cutter.CutBox(verts, cut1, cut2);
		// A cut that does not split the shape into two pieces is ignored, and it is not counted in
		// levelCuts.
		if (result.box1 == null || result.box2 == null)
			return;

		// If neither piece contains the ball, verts stays as it was, but progress is still updated
		// and the cut is still counted.
		if (geometry.IsInside(result.box1, _balls[0].transform.position))
		{
			Debug.Log("Box1");
			ParticleEffect(result.box2, geometry.BoundingBox(verts));
			verts = result.box1;
		}
		else if (geometry.IsInside(result.box2, _balls[0].transform.position))
		{
			Debug.Log("Box2");
			ParticleEffect(result.box1, geometry.BoundingBox(verts));
			verts = result.box2;
		}

		UpdateProgress();

		levelCuts++;
	}

	protected override void UpdateProgress()
	{
		// Removed area is doubled, so cutting away half the starting area fills the bar; e.g. 100
		// down to 60 gives 0.4 * 2 = 0.8.
		float remaining = (areaAtlevelStart - _fill.Area()) / areaAtlevelStart;
		remaining *= 2;
		progress = remaining <= 1 ? remaining : 1f;
		if (remaining >= 1)
		{
			LevelDone();
		}

	}

	public override void Flushed()
	{
		base.Flushed();
		if (_balls == null)
			return;
		_balls[0].StopMove();

		score++;
		// A level cleared with at most one cut earns a perfect, and blade hits on the ball count
		// toward that total.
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
		float scaled = _scaler.ScaleUp(verts);
		Debug.Log ("Speed up Units: " + scaled);
		// Speed rises by a quarter of what ScaleUp returns and is then held between 3 and 10.
		ballSpeed += scaled * 0.25f;
		if (ballSpeed > 10)
			ballSpeed = 10;

		if (ballSpeed < 3)
			ballSpeed = 3;
		GameController.Instance.canTouch = false;
	}

	public override void BoardScaled()
	{
		GameController.Instance.canTouch = true;
		if (_balls != null)
			_balls[0].BeginMove(ballSpeed);
		progress = 0;
		areaAtlevelStart = _fill.Area();
		base.BoardScaled();
	}

	public override bool BallCollideWithBlade(GameObject ball)
	{
		base.BallCollideWithBlade(ball);

		lives--;
		levelCuts++;


		// At zero lives the ball is hidden and false is returned; otherwise true is returned after
		// the life is taken.
		if (lives <= 0)
		{
			HideBall(ball);
			return false;
		}

		return true;
	}

	public override void reFill(){
		base.reFill();

		lives = myStartingLives; 
		perfects = 0;
		_balls[0].BeginMove (ballSpeed); 
	}

	// get the blades from here accordint to this code 
	public override SlicerGenerator GetSlicerGen()
	{
		var go = new GameObject();
		go.transform.parent = _transform;
		return go.AddComponent<Any1SlicerGenerator>();
	}
}
