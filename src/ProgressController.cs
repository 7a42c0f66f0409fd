/*
 * Shows progress as the fill amount of an Image, which Unity clamps to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressController : MonoBehaviour
{
	[SerializeField]
	private Image bar;

	public void SetProgress(float progress)
	{
		bar.fillAmount = progress;
	}
}
