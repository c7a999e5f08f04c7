using System.Collections.Generic;
using UnityEngine;

// [Attach: Any empty GameObject]
// This object renders a rope with the line renderer based on a provided set of physics points.
// This is similar to SCR_Rope, which is our main rope.
[RequireComponent(typeof(LineRenderer))]
public class SCR_RopeLegacy : MonoBehaviour
{
    public List<Rigidbody2D> Points;

    private void Awake()
    {
        GetComponent<LineRenderer>().castShadows = false;
        GetComponent<LineRenderer>().receiveShadows = false;
    }

    private void Update()
    {
        LineRenderer lr = GetComponent<LineRenderer>();
        for (int i = 0; i < Points.Count; ++i)
        {
            lr.SetPosition(i, this.Points[i].transform.position);
        }
    }
}
