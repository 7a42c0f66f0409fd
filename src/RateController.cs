/*
 * Controls the rate-the-app panel. Tick shows or hides it as Helpers decides, Rate opens the store
 * page for Android or iOS and records the rating, and Later defers the prompt; both buttons close
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateController : MonoBehaviour
{
	private static RateController _instance;
	public static RateController Instance {get { return _instance; } }
	[SerializeField]
	private GameObject panel;

	private void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		panel.SetActive(false);
	}

	public void Later()
	{
		Helpers.RateLater();
		panel.SetActive(false);
	}

	public void Rate()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("https://itunes.apple.com/us/app/example-app/idYOUR_APP_STORE_ID?ls=1&mt=8");
		}

		// The app is marked as rated even on other platforms, where no page opens.
		Helpers.SetRated();
		panel.SetActive(false);
	}

	public void Tick()
	{
		panel.SetActive(Helpers.ShouldShowRated());
		
	}
}
