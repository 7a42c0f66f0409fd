/*
 * Singleton, set in Awake, that runs the round flow. StartMode replaces any old board with a new
 * object carrying the GameBoard subclass named by the mode, sets it up and has its slicer
 * generator make the first slicer. Cuts and blade hits go to the board and then ask for the next
 * slicer; a hit the board rejects ends the game. EndGame blocks touch, hides the field, stores the
 * score and shows the end page with the message from FinishGame or the default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// starts, runs and ends the rounds of the game modes
public class GameController : MonoBehaviour
{
	private static GameController _instance;
	public static GameController Instance { get { return _instance; } }

	[SerializeField]
	private List<GameObject> slicerPrefabs;

	[SerializeField]
	private Transform rawObjects;

	[SerializeField]
	private Text gameEndMessage;

	[SerializeField]
	private string gameOverMessage = "game over.";

	public bool canTouch;

	private BoardFields fields;
	private GameBoard board;
	private SlicerGenerator slicerGen;
	private Geometry geometry = new Geometry();
	private string endMessage;

	public Transform rawObjectHolder { get { return rawObjects; } }

	void Awake()
	{
		_instance = this;
		fields = GetComponent<BoardFields>();
	}

	// the mode buttons name the board's class
	public void StartMode(string mode)
	{
		ClearBoard();
		GameObject go = new GameObject(mode);
		go.transform.parent = transform;
		// The mode string must be a type name that Type.GetType finds, naming a GameBoard
		// subclass.
		board = go.AddComponent(System.Type.GetType(mode)) as GameBoard;
		board.Setup(fields);

		slicerGen = board.GetSlicerGen();
		slicerGen.SlicerPrefabs = slicerPrefabs;
		slicerGen.Reset();
		slicerGen.GenerateNext();

		canTouch = true;
		endMessage = gameOverMessage;
		PageTransition.Instance.TransitTo(TemplateHelpers.PLAY_PAGE_ID);
	}

	public void ContinueGame()
	{
		ShowField(true);
		board.reFill();
		slicerGen.GenerateNext();
		endMessage = gameOverMessage;
		PageTransition.Instance.TransitTo(TemplateHelpers.PLAY_PAGE_ID);
	}

	public void GoHome()
	{
		ClearBoard();
		PageTransition.Instance.TransitTo(TemplateHelpers.HOME_PAGE_ID);
	}

	private void ClearBoard()
	{
		foreach (Transform blade in rawObjects)
			Destroy(blade.gameObject);
		// Destroy takes effect only at the end of the frame, so board is cleared here at once and
		// ShowField skips the dying object.
		if (board != null)
			Destroy(board.gameObject);
		board = null;
		ShowField(true);
	}

	private void ShowField(bool show)
	{
		rawObjects.gameObject.SetActive(show);
		if (board != null)
			board.gameObject.SetActive(show);
	}

	public StrokePolygon ShapeBorder()
	{
		return board.Border;
	}

	public Color BladeColor()
	{
		return fields.boardColors[Random.Range(0, fields.boardColors.Count)];
	}

	public bool CanPlaceBladeAt(Vector3 p)
	{
		// Without a board, no blade can be placed.
		return board != null && geometry.IsInside(board.verts, p);
	}

	public void Cut(Vector3 a, Vector3 b)
	{
		board.Cut(a, b);
		slicerGen.GenerateNext();
	}

	public void BallCollideWithBlade(GameObject ball)
	{
		if (board.BallCollideWithBlade(ball))
			slicerGen.GenerateNext();
		else
			StartCoroutine(EndGame(false));
	}

	// the pause screen hides the field
	public void HelpGUI(bool show)
	{
		ShowField(!show);
	}

	public IEnumerator EndGame(bool quit)
	{
		canTouch = false;
		// Quitting skips the one-second pause before the end page.
		if (!quit)
			yield return new WaitForSeconds(1f);
		ShowField(false);
		TemplateHelpers.lastScore = Helpers.currentScore;
		gameEndMessage.text = endMessage;
		PageTransition.Instance.TransitTo(TemplateHelpers.GAME_END_PAGE_ID);
		RateController.Instance.Tick();
	}

	public void FinishGame(string message)
	{
		endMessage = message;
		StartCoroutine(EndGame(false));
	}
}
