/*
 * Static state for the round in play (score, perfects, lives, mode name), which GameBoard reads
 * and writes, plus settings kept in PlayerPrefs: unlocked items stored as 1 under UNLOCKED_ plus
 * the id, the selected ball and slicer ids, and a game counter for the rating prompt.
 */
using UnityEngine;

// state of the running round and what the player owns, kept in the PlayerPrefs
public static class Helpers
{
	public static int currentScore;
	public static int currentPerfects;
	public static int currentLives;
	public static string currentMode = "";

	public const string DEFAULT_BALL_ID = "ball1";
	public const string DEFAULT_SLICER_ID = "slicer1";

	private const string UNLOCKED_KEY = "UNLOCKED_";
	private const string SELECTED_BALL_KEY = "SELECTED_BALL";
	private const string SELECTED_SLICER_KEY = "SELECTED_SLICER";
	private const string RATED_KEY = "RATED";
	private const string GAMES_KEY = "GAMES_SINCE_RATE";
	private const int GAMES_TO_RATE = 3;

	public static string GetCurrentMode()
	{
		return currentMode;
	}

	public static bool isItemUnlocked(string id)
	{
		return PlayerPrefs.GetInt(UNLOCKED_KEY + id, 0) == 1;
	}

	public static void UnlockItem(string id)
	{
		PlayerPrefs.SetInt(UNLOCKED_KEY + id, 1);
	}

	public static string GetSelectedBallID()
	{
		return PlayerPrefs.GetString(SELECTED_BALL_KEY, "");
	}

	public static void SetSelectedBallID(string id)
	{
		PlayerPrefs.SetString(SELECTED_BALL_KEY, id);
	}

	public static string GetSelectedSlicerID()
	{
		return PlayerPrefs.GetString(SELECTED_SLICER_KEY, "");
	}

	public static void SetSelectedSlicerID(string id)
	{
		PlayerPrefs.SetString(SELECTED_SLICER_KEY, id);
	}

	// the first ball and slicer are free and selected
	public static void ShopStartSetting()
	{
		// GetSelectedBallID returns "" when nothing has been stored yet, so the defaults are
		// unlocked and selected only on the first call.
		if (GetSelectedBallID() == "")
		{
			UnlockItem(DEFAULT_BALL_ID);
			SetSelectedBallID(DEFAULT_BALL_ID);
		}
		if (GetSelectedSlicerID() == "")
		{
			UnlockItem(DEFAULT_SLICER_ID);
			SetSelectedSlicerID(DEFAULT_SLICER_ID);
		}
	}

	// asked once a game end
	public static bool ShouldShowRated()
	{
		if (PlayerPrefs.GetInt(RATED_KEY, 0) == 1)
			return false;
		// Each call counts a game. With GAMES_TO_RATE 3 the third call returns true, and every
		// call after that does too until RateLater resets the count or SetRated stops it.
		int games = PlayerPrefs.GetInt(GAMES_KEY, 0) + 1;
		PlayerPrefs.SetInt(GAMES_KEY, games);
		return games >= GAMES_TO_RATE;
	}

	public static void RateLater()
	{
		PlayerPrefs.SetInt(GAMES_KEY, 0);
	}

	public static void SetRated()
	{
		PlayerPrefs.SetInt(RATED_KEY, 1);
	}
}
