using System.Collections.Generic;
using UnityEngine;

// [Attach: Any empty GameObject]
// This object renders a rope with the line renderer based on a provided extended set of points to kick off
// the LineRenderer with something that feels natural.
[RequireComponent(typeof(LineRenderer))]
public class SCR_RopeRenderer : MonoBehaviour
{
    public List<Transform> Points;

    public string SortingLayerName = "Interior";
    public int SortingLayerID;

	public void Start ()
    {
        LineRenderer lr = GetComponent<LineRenderer>();
        lr.castShadows = false;
        lr.receiveShadows = false;
        lr.SetVertexCount(this.Points.Count);
        lr.sortingLayerName = this.SortingLayerName;
        if (this.SortingLayerID != 0)
        {
            lr.sortingLayerID = this.SortingLayerID;
        }
    }

    public void Update()
    {
        LineRenderer lr = GetComponent<LineRenderer>();
        for (int i = 0; i < Points.Count; ++i)
        {
            lr.SetPosition(i, this.Points[i].transform.position);
        }
    }
}
