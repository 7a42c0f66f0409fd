/*
 * Centres the dots effect on the piece's bounding box and scales it by the piece's larger size
 * ratio to the board: a 2×1 piece on a 10×10 board gives 0.2.
 */
using System.Collections.Generic;
using UnityEngine;

// the removed piece breaks up into dots
public class DotsEffectGenerator : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem dots;

	private Geometry geometry = new Geometry();

	public void Play(List<Vector3> piece, Rect board)
	{
		Rect box = geometry.BoundingBox(piece);
		dots.transform.position = box.center;
		dots.transform.localScale = Vector3.one * Mathf.Max(box.width / board.width, box.height / board.height);
		dots.Play();
	}
}
