/*
 * Base class for each mode's board. Setup must run first: it stores the shared BoardFields, builds
 * child objects for the fills, border and walls plus a BoardScaler, lets the subclass build its
 * game, and takes the starting outline's bounding box as the scaler's full size. After that, every
 * assignment to verts pushes the outline to fill, border and walls together. Score, lives and
 * perfects live in Helpers' static fields, so they outlast the board object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// the board of a game mode: its outline, its balls and the round's numbers
public abstract class GameBoard : MonoBehaviour
{
	protected List<BallController> _balls;
	protected Transform _transform;
	protected FillPolygon _fill;
	protected FillPolygon _backAlpha;
	protected BoardScaler _scaler;
	protected Cutter cutter = new Cutter();
	protected Geometry geometry = new Geometry();

	private BoardFields fields;
	private StrokePolygon _border;
	private CollidePolygon _walls;
	private List<Vector3> _verts = new List<Vector3>();
	private List<GameObject> hiddenBalls = new List<GameObject>();
	private float _progress;
	private bool flushing;

	public abstract string ModeName { get; }

	public StrokePolygon Border { get { return _border; } }

	// setting the outline redraws the board
	public List<Vector3> verts
	{
		get { return _verts; }
		set
		{
			_verts = value;
			// These parts exist only after SetupObjects, so assigning verts before Setup throws.
			_fill.vertices = value;
			_border.vertices = value;
			_walls.vertices = value;
		}
	}

	protected int perfects
	{
		get { return Helpers.currentPerfects; }
		set { Helpers.currentPerfects = value; }
	}

	protected int lives
	{
		get { return Helpers.currentLives; }
		set { Helpers.currentLives = value; }
	}

	protected int score
	{
		get { return Helpers.currentScore; }
		set { Helpers.currentScore = value; }
	}

	protected float progress
	{
		get { return _progress; }
		set
		{
			_progress = value;
			// fields is set in Setup, so setting progress earlier throws.
			fields.progressBar.SetProgress(value);
		}
	}

	// world size of the camera view
	protected Vector2 ScreenSize
	{
		get
		{
			// The orthographic size is half the view height: size 5 at aspect 1.6 gives 16×10.
			float h = Camera.main.orthographicSize * 2;
			return new Vector2(h * Camera.main.aspect, h);
		}
	}

	public void Setup(BoardFields boardFields)
	{
		fields = boardFields;
		Helpers.currentMode = ModeName;
		SetupObjects();
		SetupGame();
		progress = 0;
		// This runs after SetupGame, so the full size is the subclass's starting outline.
		_scaler.fullSize = geometry.BoundingBox(verts);
	}

	protected virtual void SetupObjects()
	{
		// AddPart parents the new objects to _transform, so this must be set before them.
		_transform = transform;
		// The integer Range excludes its maximum, giving an index from 0 to Count - 1.
		Color color = fields.boardColors[Random.Range(0, fields.boardColors.Count)];

		_backAlpha = AddPart<FillPolygon>("back alpha");
		_fill = AddPart<FillPolygon>("fill");
		_fill.Draw(true);

		_border = AddPart<StrokePolygon>("border");
		_border.color = color;
		_border.material = fields.material;

		_walls = AddPart<CollidePolygon>("walls");
		_walls.Draw(true, 0.05f, true);

		_scaler = gameObject.AddComponent<BoardScaler>();
	}

	private T AddPart<T>(string partName) where T : Component
	{
		GameObject go = new GameObject(partName);
		go.transform.parent = _transform;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<T>();
	}

	protected abstract void SetupGame();

	protected abstract void UpdateProgress();

	public abstract SlicerGenerator GetSlicerGen();

	public virtual void Cut(Vector3 cut1, Vector3 cut2)
	{
		Debug.Log("Cut: " + cut1 + " " + cut2);
	}

	public virtual void Flushed()
	{
	}

	public virtual void BoardScaled()
	{
	}

	public virtual bool BallCollideWithBlade(GameObject ball)
	{
		ball.GetComponent<BallController>().Spark();
		return true;
	}

	public virtual void reFill()
	{
		foreach (GameObject ball in hiddenBalls)
			ball.SetActive(true);
		hiddenBalls.Clear();
		// Refilling re-enables touch, which LevelDone and EndGame turn off.
		GameController.Instance.canTouch = true;
	}

	// a copy of the selected ball
	protected BallController CreateBall(string ballName)
	{
		// The first prefab is the fallback when none matches the selected id; the last matching
		// prefab wins.
		GameObject prefab = fields.ballsPrefab[0];
		foreach (GameObject b in fields.ballsPrefab)
		{
			if (b.GetComponent<BallController>().UniqueId == Helpers.GetSelectedBallID())
				prefab = b;
		}

		GameObject go = Instantiate(prefab);
		go.name = ballName;
		go.layer = 8;
		go.transform.parent = _transform;
		BallController ball = go.GetComponent<BallController>();
		fields.topBar.SetBallImage(ball.BallImage);
		return ball;
	}

	protected void HideBall(GameObject ball)
	{
		ball.SetActive(false);
		hiddenBalls.Add(ball);
	}

	protected void ParticleEffect(List<Vector3> piece, Rect box)
	{
		fields.dotsEffect.Play(piece, box);
	}

	protected void LevelDone()
	{
		// The guard makes further calls during the half-second wait start no second flush.
		if (flushing)
			return;
		flushing = true;
		GameController.Instance.canTouch = false;
		StartCoroutine(Flush());
	}

	private IEnumerator Flush()
	{
		yield return new WaitForSeconds(0.5f);
		flushing = false;
		Flushed();
	}
}
