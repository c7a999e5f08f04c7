/*
 * Keeps the renderers of all instances in depth order. At Start, each instance reserves a sorting
 * order that no other instance holds. Whenever any instance moves vertically, the shared list is
 * sorted and the reserved orders are handed out again in ascending order. Objects whose renderer
 * bottom edge is lower get higher orders, so they draw in front. When two bottoms are within 0.2,
 * the object with the taller collider draws in front.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
public class CUSTOM_LayerSortObjects: MonoBehaviour, IComparable {
	
	private static List<CUSTOM_LayerSortObjects> toSort;
	private static SortedList<int, int> layerOrders;
	
	private Renderer sprite;
	private bool stopped = false;
	private int layerKey;
	
    public void Start()
    {
        if(toSort==null) {
            toSort = new List<CUSTOM_LayerSortObjects>();
        }

        if (layerOrders == null)
        {
            layerOrders = new SortedList<int, int>();
        }

        toSort.Add(this);

        sprite = GetComponent<Renderer>() != null ? GetComponent<Renderer>() : GetComponentInChildren<Renderer>();

        layerKey = sprite.sortingOrder;
        // Bumps the key past orders already taken. For example, two objects at order 5 reserve 5
        // and 6.
        while (layerOrders.ContainsKey(layerKey))
        {
            layerKey++;
        }
        layerOrders.Add (layerKey, layerKey);
        
    }

    public void OnDestroy()
    {
        if (toSort != null && toSort.Remove(this))
        {
            // Frees the reserved order only if this instance was registered.
            layerOrders.Remove(layerKey);
        }
    }
	
	public int CompareTo(object o) {
		if (o == null || o.GetType() != typeof(CUSTOM_LayerSortObjects)) {
			return -1;
		}	
		
		CUSTOM_LayerSortObjects other = (CUSTOM_LayerSortObjects)o;
		
		if (Mathf.Abs(other.sprite.bounds.min.y - sprite.bounds.min.y) > 0.2f) {
			// The object whose bottom edge is higher sorts first and so gets the smaller order.
			return sprite.bounds.min.y > other.sprite.bounds.min.y ? -1 : 1;
		}
		
		if (Mathf.Abs(other.GetComponent<Collider2D>().bounds.size.y - GetComponent<Collider2D>().bounds.size.y) > 0.01f) {
			return GetComponent<Collider2D>().bounds.size.y > other.GetComponent<Collider2D>().bounds.size.y ? 1 : -1;
		}
		return 0;
		
	}
	
	public void FixedUpdate()
	{
		if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > 0.01f)
        {
            Sort();
        }
		Debug.DrawRay(new Vector2(transform.position.x, sprite.bounds.min.y), Vector2.right);
	}
	
	private static void Sort()
    {
        toSort.Sort();

        for (int i = 0; i < toSort.Count; i++)
        {
            // A SortedList returns its values in key order, so the i-th object in sorted order
            // gets the i-th smallest reserved order.
            toSort[i].sprite.sortingOrder = layerOrders.Values [i];
        }
    }
}
