/*
 * Holds slicer prefabs and, on Reset, picks the prefab whose child Slicer matches the stored
 * selected id, falling back to the first prefab. GenerateNext does nothing here and is left for
 * subclasses to override.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlicerGenerator : MonoBehaviour
{

    public List<GameObject> SlicerPrefabs;
    protected GameObject SlicerPrefab;
    
    void Start () {
        transform.localPosition = new Vector2(0f, -4.1f);
    }

    public void Reset()
    {
        SlicerPrefab = GetSelectedSlicer();
    }

    public virtual void GenerateNext()
    {
        
    }

    private GameObject GetSelectedSlicer()
    {
        var id = Helpers.GetSelectedSlicerID();
        foreach (var slicer in SlicerPrefabs)
        {
            if (slicer.GetComponentInChildren<Slicer>().UniqueId == id)
                return slicer;
        }
        return SlicerPrefabs[0];
    }
}
