/*
 * Handles the bottom bar's buttons: shop and purchase switch pages through PageTransition, share
 * opens a web page, the leaderboard button only logs, and sound flips the stored setting and swaps
 * the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomBarController : MonoBehaviour
{

    [SerializeField]
    private Image soundImage;
    [SerializeField]
    private Sprite soundOn;
    [SerializeField]
    private Sprite soundOff;

    // onclick of iap button

    public void iAPClicked()
    {
        PageTransition.Instance.TransitTo(TemplateHelpers.IAP_PAGE_ID);
    }

    public void ShareClicked()
    {
        Application.OpenURL("https://www.facebook.com");
    }

    public void ShopClicked()
    {

        PageTransition.Instance.TransitTo(TemplateHelpers.SHOP_PAGE_ID);
    }

    public void HiScoreClicked()
    {
        Debug.Log("LeaderBoards Open");
        ShowLeaderBoards();
    }

    public void SoundClicked()
    {
        Debug.Log("Sound Shuffle");
        TemplateHelpers.SetSoundState(!TemplateHelpers.isSoundOn());
        UpdateSound();
    }

    public void UpdateSound()
    {
        // The icon is read from the stored setting rather than from the click, so this can be
        // called at any time to show the current state.
        if (TemplateHelpers.isSoundOn())
        {
            soundImage.sprite = soundOn;
        }
        else
        {
            soundImage.sprite = soundOff;
        }
    }

    // present a leaderBoard
    void ShowLeaderBoards()
    {
        Debug.Log("Showing board");
    }
}
