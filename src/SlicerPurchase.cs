/*
 * One shop tile for a slicer prefab. It reads cost and sprite from the prefab's child Slicer and
 * refreshes its look every frame from the stored unlock and selection state. Clicking an owned
 * slicer selects it. Clicking a locked one buys it when coins suffice and then selects it, or
 * otherwise opens the coin purchase page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlicerPurchase : MonoBehaviour {
    
    [SerializeField] GameObject SlicerPrefab;
    
    [SerializeField] Sprite LockedBack;
    [SerializeField] Sprite UnLockedBack;

    [SerializeField] Image backImage;
    [SerializeField] Image slicerImage;
    [SerializeField] Text Cost;
    [SerializeField] Image coinImage;

    private Color selectedColor;
    private Slicer slicer;
    
    void Start () {
        // Color components are floats normally in the 0 to 1 range, so 255 shows as full green and
        // blue, a cyan tint for the selected tile.
        selectedColor = new Color(0, 255, 255);
        slicer = SlicerPrefab.GetComponentInChildren<Slicer>();
        Cost.text = slicer.Cost.ToString();
        slicerImage.sprite = slicer.SlicerImage;
        UpdateState();
    }

    private void UpdateState()
    {
        if (Helpers.isItemUnlocked(slicer.UniqueId))
        {
            // We own this item
            backImage.sprite = UnLockedBack;
            
            coinImage.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            slicerImage.gameObject.SetActive(true);

            // Only the tile whose id matches the stored selection is tinted; every other owned
            // tile is reset to white.
            if (Helpers.GetSelectedSlicerID() == slicer.UniqueId)
            {
                backImage.color = selectedColor;
            }
            else
            {
                backImage.color = Color.white;
            }
        }
        else
        {
            // Item is locked
            backImage.sprite = LockedBack;
            backImage.color = Color.white;
            
            coinImage.gameObject.SetActive(true);
            Cost.gameObject.SetActive(true);
            slicerImage.gameObject.SetActive(false);
        }
    }

    
    public void Clicked()
    {
        if (Helpers.isItemUnlocked(slicer.UniqueId))
        {
            Helpers.SetSelectedSlicerID(slicer.UniqueId);
        }
        else
        {
            var coins = TemplateHelpers.GetCoins();
            // Cost equal to the balance is allowed: a cost of 100 with 100 coins leaves 0.
            if (slicer.Cost <= coins)
            {
                // Buy item
                TemplateHelpers.ItemPurchased(slicer.Cost);
                Helpers.UnlockItem(slicer.UniqueId);
                ShopController.Instance.UpdateCoinsText();
                
                // The second call finds the item unlocked and selects it, so the recursion stops
                // there.
                Clicked();
            }
            else
            {
                // Go to purchase coins
                ShopController.Instance.GetClicked();
            }
        }
    }

    public void Update()
    {
        // Polling every frame keeps each tile's tint current when another tile changes the
        // selection.
        UpdateState();
    }
}
