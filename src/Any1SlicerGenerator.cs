/*
 * Keeps three slicers in fixed slots at left, middle and right. Each GenerateNext call refills any
 * slot whose slicer is missing or has become part of a Blade, and every new slicer has rotation
 * turned off.
 */
using UnityEngine;

// it is 3 blades each at different from each other 
public class Any1SlicerGenerator : SlicerGenerator {


	GameObject leftSlicer;
	GameObject rightSlicer;
	GameObject midSlicer;

	public override void GenerateNext () {

		if(isDestroyed (leftSlicer)){
			GenerateLeft (); 
		}

		if(isDestroyed(rightSlicer)){
			GenerateRight(); 
		}

		if(isDestroyed(midSlicer)){
			GenerateMid();
		}
	}
	// check weater it is destroyed or not
	private bool isDestroyed(GameObject sl){
		bool destroyed = (sl==null); 
		if (!destroyed) {
			// A slicer found under a Blade counts as used, so its slot is refilled even though the
			// object still exists.
			destroyed = sl.GetComponentInParent<Blade> () != null;
		}

		return destroyed; 
	}

	private void GenerateLeft() {
		leftSlicer = Generate (new Vector3 (-1.5f, 0));
	}

	// generate at right 
	private void GenerateRight() {
		rightSlicer = Generate (new Vector3 (1.5f, 0));
	}

	private void GenerateMid(){
		midSlicer = Generate (new Vector3 (0, 0));
	}

	private GameObject Generate(Vector3 pos){
		GameObject go = GameObject.Instantiate (SlicerPrefab); 
		go.transform.parent = this.transform;
		go.transform.localPosition = pos;

		Slicer si = go.GetComponentInChildren<Slicer> ();

		if(si != null)
			si.RotateNotAllow();
		
		return go; 
	}
}
