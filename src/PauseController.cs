/*
 * Pauses and resumes play by setting Time.timeScale to 0 or 1, showing or hiding the pause panel
 * and telling GameController. It also keeps the sound button's icon in step with the stored sound
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{

	[SerializeField]
	private GameObject pauseGUI;

	[SerializeField]
	private GameObject helpGUI;

	[SerializeField]
	private Image soundImage;

	[SerializeField]
	private Sprite soundOn;

	[SerializeField]
	private Sprite soundOff;

	// Use this for initialization
	void Start()
	{
		// Play starts from a known running state with both panels hidden.
		ResumeGame();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ShufflePause()
	{
		// The pause panel's visibility decides which way the toggle goes.
		if (pauseGUI.activeSelf)
		{
			ResumeGame();
		}
		else
		{
			PauseGame();
		}
	}

	public void PauseGame()
	{
		UpdateSound();
		Time.timeScale = 0f;
		pauseGUI.SetActive(true);
		GameController.Instance.HelpGUI(true);
		HideHelp();
		
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
		pauseGUI.SetActive(false);
		GameController.Instance.HelpGUI(false);
		HideHelp();
	}

	public void ShowHelp()
	{
		helpGUI.SetActive(true);
	}

	public void HideHelp()
	{
		helpGUI.SetActive(false);
	}

	public void GameEnd()
	{
		// Time scale is set back to 1 before EndGame runs as a coroutine.
		ResumeGame();
		StartCoroutine(GameController.Instance.EndGame(true));
	}

	public void SoundClicked()
	{
		Debug.Log("Sound Shuffle");
		TemplateHelpers.SetSoundState(!TemplateHelpers.isSoundOn());
		UpdateSound();
	}

	public void UpdateSound()
	{
		if (TemplateHelpers.isSoundOn())
		{
			soundImage.sprite = soundOn;
		}
		else
		{
			soundImage.sprite = soundOff;
		}
	}
}
