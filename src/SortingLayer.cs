/*
 * Copies the configured sorting layer name and order onto this object's Renderer on Start and
 * again whenever Reset runs; objects without a Renderer are left unchanged.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {

    public string sortingLayer = string.Empty;
    public int sortingOrder;

	// Use this for initialization
	void Start () {
		Renderer r = GetComponent<Renderer>();

		if (r != null) {
			r.sortingLayerName = sortingLayer;
			r.sortingOrder = sortingOrder;
		}
	}
	
	public void Reset()
	{
		Renderer r = GetComponent<Renderer>();
		
		if (r != null) {
			r.sortingLayerName = sortingLayer;
			r.sortingOrder = sortingOrder;
		}
	}
}
