/*
 * Lights the first currentLives images with the sprite from SetOnImage and sets offImage on the
 * rest; until SetOnImage is called, lit images get no sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LivesController : MonoBehaviour
{
	[SerializeField]
	private List<Image> lifeImages;

	[SerializeField]
	private Sprite offImage;

	private Sprite onImage;

	// one image lit for each life left
	public void UpdateLives()
	{
		for (int i = 0; i < lifeImages.Count; i++)
		{
			lifeImages[i].sprite = i < Helpers.currentLives ? onImage : offImage;
		}
	}

	public void SetOnImage(Sprite sp)
	{
		onImage = sp;
	}
}
