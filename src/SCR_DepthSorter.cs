/*
 * At start, gives every renderer that uses CutoutMaterial real depth in place of its 2D sorting.
 * Renderers are ordered by sorting layer ID times 1000 plus sorting order, and each later one sits
 * nearer.
 */
using UnityEngine;
using GlobalsExtensions;
using System.Linq;
using System.Collections.Generic;

public class SCR_DepthSorter : MonoBehaviour
{
	public Material CutoutMaterial;


	public void Start()
	{
		// get list of all objects that use this material
		// get all renderer of this material
		List<Renderer> renderersOfCutout = new List<Renderer>();
		foreach( Renderer r in FindObjectsOfType<Renderer>())
		{
			if (r.sharedMaterial == CutoutMaterial)
			{
				renderersOfCutout.Add(r);
			}
		}
		// orderby layerID, sortingOrder
		renderersOfCutout = renderersOfCutout.OrderBy(a => (a.sortingLayerID * 1000 ) + a.sortingOrder ).ToList();

		// assign depth sort
		int z =0;
		foreach(Renderer r in renderersOfCutout)
		{
			z--;
			print ("r.sortingLayerID = "+r.sortingLayerID+", r.sortingLayerName = "+r.sortingLayerName+", r.sortingOrder = "+r.sortingOrder+", z = "+z);
			// For example, the first renderer gets z -1, position 9.9 and order -1, and the third
			// gets 9.7 and -3.
			r.gameObject.transform.SetPositionZ(z/10f+10);
			r.sortingLayerID = 0;
			r.sortingOrder = z;
		}
	}
}
