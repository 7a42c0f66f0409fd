/*
 * Scene-wide entry point for page navigation that holds the current page and the one before it. It
 * also starts the game's shared setup: frame rate, screen sleep, shop settings and leaderboard
 * sign-in.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;

public class PageTransition : MonoBehaviour
{
	private static PageTransition _instance;
	public static PageTransition Instance{ get{ return _instance; } }

	[SerializeField]
	private PageAnimator defaultPage;

	[SerializeField]
	private List<PageAnimator> pages;

	public float animSpeed = 10f;

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
        Application.targetFrameRate = 60;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Turning every page on and then off lets each one run Awake, so their event subscriptions
		// exist before any transition.
		foreach (PageAnimator p in pages)
		{
			p.gameObject.SetActive(true);
		}

		foreach (PageAnimator p in pages)
		{
			p.gameObject.SetActive(false);
		}
        
		defaultPage.gameObject.SetActive(true);
		defaultPage.transform.position = Vector3.zero;
		defaultPage.SetupToDefault();
        

        Helpers.ShopStartSetting();

        LeaderBoardLogin();
}

    int lastId = -1;

	public void TransitTo(int id)
	{
        lastId = defaultPage.ID;
        defaultPage = defaultPage.TransitTo(id);
	}

	/// <summary>
	/// Goes back only one step: after A to B, Pop returns to A, and a second Pop does nothing
	/// because lastId then equals the current page.
	/// </summary>
	public void Pop()
	{
        if (lastId >= 0 && lastId != defaultPage.ID)
        {
            defaultPage = defaultPage.TransitTo(lastId);
        }
	}

    void LeaderBoardLogin()
    {
        Social.localUser.Authenticate(LeaderBoardAuthenticate);
    }

    void LeaderBoardAuthenticate( bool success)
    {
        if (!success)
        {
            Debug.Log("Leaderboard Authenticate failed");
            return;
        }
        Debug.Log("Leaderboard Authenticated");
    }
}
