/*
 * Shows the current perfect count as a row of animated cells, turning the first
 * Helpers.currentPerfects cells on and the rest off.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class PerfectController : MonoBehaviour
{
	[SerializeField]
	private List<Animator> perfectsCells;

	[SerializeField]
	private Color onColor;
	[SerializeField]
	private Color offColor;


	private float lastDiff;

	// Use this for initialization
	void Start()
	{

	}

	public void UpdatePerfects()
	{
		int c = 0;
		// With 2 perfects and 5 cells, cells 0 and 1 go on and cells 2 to 4 go off; a count above
		// the cell count lights every cell.
		for (;c < Helpers.currentPerfects && c < perfectsCells.Count; c++)
		{
			Switch(true, perfectsCells[c]);
		}
		for (; c < perfectsCells.Count; c++)
		{
			Switch(false, perfectsCells[c]);
		}
	}

	bool GetState( Animator anim)
	{
		return anim.GetBool("State");
	}


	void Switch( bool state, Animator anim)
	{
		// A cell already in this state is skipped once its animation has started, so it is not
		// retriggered.
		if (GetState(anim) == state && anim.GetBool("Start"))
			return;

		anim.SetBool("State", state);
		anim.SetBool("Start", true);
		Image image = anim.gameObject.GetComponent<Image>();
		if (image != null)
		{
			image.color = state ? onColor : offColor;
		}
	}
}
