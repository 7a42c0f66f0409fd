/*
 * Animates the board outline and its child balls from their current bounding box to fullSize over
 * duration seconds. ScaleUp records the starting outline, the ball positions and the per-axis
 * scale, and returns the larger gap between the target size and the current size. Each Update maps
 * every start point through Grow and writes the result to board.verts, which redraws the board. At
 * t = 1 scaling stops and board.BoardScaled is called once.
 */
using System.Collections.Generic;
using UnityEngine;

// stretches what is left of the board, with its balls, back to the level's full size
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
	private Vector2 scale = Vector2.zero;
	private float time;
	private bool scaling;

	void Awake()
	{
		board = GetComponent<GameBoard>();
	}

	public float ScaleUp(List<Vector3> verts)
	{
		Rect box = geometry.BoundingBox(verts);
		scale = new Vector2(fullSize.width / box.width, fullSize.height / box.height);
		from = box.center;
		to = fullSize.center;
		startVerts = verts;
		balls = GetComponentsInChildren<BallController>();
		startBalls = new Vector3[balls.Length];
		for (int i = 0; i < balls.Length; i++)
			startBalls[i] = balls[i].transform.position;
		time = 0;
		scaling = true;
		return Mathf.Max(fullSize.width - box.width, fullSize.height - box.height);
	}

	private Vector3 Grow(Vector3 p, float t)
	{
		// The box centre moves in a straight line from "from" to "to", while each point's offset
		// from it grows from 1 to the full factor. For example, scale 2 at t = 0.5 stretches the
		// offset 1.5 times.
		Vector3 moved = from + (to - from) * t;
		moved.x += (p.x - from.x) * (1 + (scale.x - 1) * t);
		moved.y += (p.y - from.y) * (1 + (scale.y - 1) * t);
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
