/*
 * Shop page controller that stores itself as the static Instance when its screen starts loading,
 * so shop tiles can refresh its coin label or open the coin purchase page; both back paths go to
 * the home page.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopController : PageController
{

    public static ShopController Instance { get { return _instance; } }
    [SerializeField] private Text coinsLabel;
    private static ShopController _instance;

    protected override void ScreenStartLoading()
    {
        base.ScreenStartLoading();
        Debug.Log("Shop Screen Loading");
        // Instance stays null until this page has started loading at least once, so callers
        // reaching it earlier would get null.
        _instance = this;
        UpdateCoinsText();
    }
    protected override void ScreenDidLoad()
    {
        base.ScreenDidLoad();
        Debug.Log("Shop Screen Loaded");
    }
    public void UpdateCoinsText()
    {
        coinsLabel.text = TemplateHelpers.GetCoins().ToString();
    }
    public void BackClicked()
    {
        PageTransition.Instance.TransitTo(TemplateHelpers.HOME_PAGE_ID);
    }
    public void GetClicked()
    {
        PageTransition.Instance.TransitTo(TemplateHelpers.IAP_PAGE_ID);
    }
    protected override void Back()
    {
        base.Back();
        BackClicked();
    }
}
