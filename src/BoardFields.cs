/*
 * Holds references and settings assigned in the Inspector for a board, with no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardFields : MonoBehaviour
{
	public Material material;	
	public List<Color> boardColors;
	public ProgressController progressBar;
	public DotsEffectGenerator dotsEffect;
	public List<GameObject> ballsPrefab;
	public TopBarController topBar;
}
