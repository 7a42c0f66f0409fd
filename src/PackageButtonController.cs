/*
 * Shows a store package's name, cost and reward on a button and, on click, buys it through
 * Billing, crediting coins when the reward is positive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PackageButtonController : MonoBehaviour
{
	[SerializeField]
	private string m_packageKey;

	[SerializeField]
	string cost;

	[SerializeField]
	private int rewardCount;

	[SerializeField]
	private Text packageName;
	[SerializeField]
	private Text packageReward;
	[SerializeField]
	private Text packageCost;

	void Start()
	{
		packageName.text = m_packageKey;
		packageCost.text = cost;
		packageReward.text = "add " + rewardCount + " coins.";
		// A negative reward count marks the ads-removal package.
		if (rewardCount < 0)
		{
			packageReward.text = "remove all ads.";
		}
	}

	void Update()
	{

	}

	public void Clicked()
	{
		if (!Billing.Purchase(new Product(m_packageKey)))
		{
			Debug.Log("Purchase not paid: " + m_packageKey);
			return;
		}
		// Coins are credited only for a positive reward, and only after Billing reports the
		// purchase as paid.
		if (rewardCount > 0)
		{
			TemplateHelpers.CoinsPurchased(rewardCount);
		}
	}

	public void SpecialPurchase()
	{
		
	}

}
