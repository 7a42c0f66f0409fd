using System.Collections.Generic;
using UnityEngine;

// grows what is left of the board, with its balls, back to the level's full size
public class BoardScaler : MonoBehaviour
{
	public Rect fullSize;

	[SerializeField]
	private float duration = 0.5f;

	private GameBoard board;
	private Geometry geometry = new Geometry();
	private List<Vector3> startVerts;
	private BallController[] balls;
	private Vector3[] startBalls;
	private Vector3 from;
	private Vector3 to;
	private float scale = 1;
	private float time;
	private bool scaling;

	void Awake()
	{
		board = GetComponent<GameBoard>();
	}

	public float ScaleUp(List<Vector3> verts)
	{
		Rect box = geometry.BoundingBox(verts);
		scale = Mathf.Min(fullSize.width / box.width, fullSize.height / box.height);
		from = box.center;
		to = fullSize.center;
		startVerts = verts;
		balls = GetComponentsInChildren<BallController>();
		startBalls = new Vector3[balls.Length];
		for (int i = 0; i < balls.Length; i++)
			startBalls[i] = balls[i].transform.position;
		time = 0;
		scaling = true;
		return (scale - 1) * Mathf.Max(box.width, box.height);
	}

	private Vector3 Grow(Vector3 p, float t)
	{
		Vector3 moved = from + (p - from) * (1 + (scale - 1) * t) + (to - from) * t;
		moved.z = p.z;
		return moved;
	}

	void Update()
	{
		if (!scaling)
			return;
		time += Time.deltaTime;
		float t = Mathf.Clamp01(time / duration);

		List<Vector3> grown = new List<Vector3>();
		foreach (Vector3 v in startVerts)
			grown.Add(Grow(v, t));
		board.verts = grown;
		for (int i = 0; i < balls.Length; i++)
			balls[i].transform.position = Grow(startBalls[i], t);

		if (t >= 1)
		{
			scaling = false;
			board.BoardScaled();
		}
	}
}
