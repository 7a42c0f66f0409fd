using UnityEngine;
using UnityEngine.UI;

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

	}

	public void SpecialPurchase()
	{
		
	}

}
