using UnityEngine;
using UnityEngine.UI;

public class BallPurchase : MonoBehaviour {

	[SerializeField]
	private GameObject BallPrefab;

	[SerializeField]
	private Sprite LockedBack;

	[SerializeField]
	private Sprite UnLockedBack;

	[SerializeField]
	private Image backImage;

	[SerializeField]
	private Image ballImage;

	[SerializeField]
	private Text Cost;

	[SerializeField]
	private Image coinImage; 

	private Color selectedColor;
	// everytime it needs an id
	BallController bc; 
	void Start(){
		selectedColor = new Color (0, 255, 255);
		bc = BallPrefab.GetComponent<BallController> ();

		Cost.text = (bc.Cost).ToString ();
		ballImage.sprite = bc.BallImage;
		UpdateState (); 
	}

	// this is for updating the state graphics
	private void UpdateState()
	{
		// An unlocked ball shows its image and hides its price. Only the selected ball gets the
		// tint.
		if(Helpers.isItemUnlocked(bc.UniqueId))
		{
			backImage.sprite = UnLockedBack; 
			coinImage.gameObject.SetActive(false);
			Cost.gameObject.SetActive(false);
			ballImage.gameObject.SetActive(true);

			if(Helpers.GetSelectedBallID() == bc.UniqueId)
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

			backImage.sprite = LockedBack; 

			backImage.color = Color.white; 

			coinImage.gameObject.SetActive(true); 
			Cost.gameObject.SetActive(true); 
			ballImage.gameObject.SetActive(false); 
		}		
	}

	// interupt from the outside
	// this is what happens when clicked
	public void Clicked()
	{
		// Clicking an unlocked ball just selects it.
		if(Helpers.isItemUnlocked(bc.UniqueId))
		{
			Helpers.SetSelectedBallID(bc.UniqueId);
		}
		else
		{
			int coinsNow =	TemplateHelpers.GetCoins();
			// check for the coins
			if(bc.Cost <= coinsNow)
			{
				// buy the item
				TemplateHelpers.ItemPurchased(bc.Cost);
				Helpers.UnlockItem(bc.UniqueId);
				// update the coins
				ShopController.Instance.UpdateCoinsText();
				Clicked(); 
			}
			else
			{
				// Without enough coins, the shop controller handles the click.
				ShopController.Instance.GetClicked();
			}
		}
	}

	/// <summary>
	/// Redrawn every frame so the tint follows whichever ball another button selected.
	/// </summary>
	public void Update()
	{
		// everytime another ball is clicked 
		// this makingg sure the graphics are always current , 
		// lvl the state mangement is in the backer i am simply using theat to update the graphics 
		// there is only one way for this right now . 
		UpdateState(); 
	}
}
