using UnityEngine;

public class ArcadeSlicerGenerator : SlicerGenerator {

	GameObject lastSlicer;

	/// <summary>
	/// Only one slicer exists at a time. The previous one is destroyed before a new one appears at
	/// the centre.
	/// </summary>
	public override void GenerateNext () {
		// if the last slicer was not null then we will destory it 
		if(lastSlicer!=null)
			Destroy (lastSlicer);

		// Generate the next slicer 
		GameObject go = GameObject.Instantiate (SlicerPrefab); 
		go.transform.parent = this.transform;
		go.transform.localPosition = Vector3.zero;
		lastSlicer = go; 
	}
}
