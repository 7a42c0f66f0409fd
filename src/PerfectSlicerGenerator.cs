/*
 * Keeps a single slicer alive: each call destroys the previous one, spawns a new one at this
 * object's local origin and sets it to keep rotating.
 */
using UnityEngine;

public class PerfectSlicerGenerator : SlicerGenerator
{
	private GameObject lastSlicer;

	public override void GenerateNext()
	{
		if(lastSlicer != null)
			Destroy(lastSlicer);

		GameObject obj = Instantiate(SlicerPrefab);
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;

		Slicer s = obj.GetComponentInChildren<Slicer>();
		if (s != null)
		{
			s.AlwaysRotate();
		}

		lastSlicer = obj;
	}
}
