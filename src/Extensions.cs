/*
 * Independent extension helpers for vectors, floats, transforms, bounds and game objects, with no
 * shared state.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
	public static float magnitudeSqr2D(this Vector3 vector)
	{
		// The z component is ignored, so this suits 2D distance comparisons without a square root.
		return vector.x*vector.x + vector.y*vector.y;
	}
	public static float Squared(this float number)
	{
		return number*number;
	}
	
	/// <summary>
	/// Assigning parent keeps the world position, so the three resets that follow snap the
	/// transform onto the parent's origin, with no rotation and unit scale.
	/// </summary>
	public static void SetParentZeroOut(this Transform transform, Transform target)
	{
		transform.parent = target;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	
	public static Bounds Expand(this Bounds bounds)
	{
		// Bounds is a struct, so the caller's value is unchanged; the returned copy grows 10000 in
		// z size, 5000 on each side.
		bounds.Expand(new Vector3(0f, 0f, 10000f));
		return bounds;
	}
	
	public static List<T> GetComponentsList<T>(this GameObject self) 
		where T : Component
	{
		return new List<T>(self.GetComponents<T>());
	}
	
	public static List<T> GetComponentsSelfChildren<T>(this GameObject self) 
		where T : Component
	{
		return new List<T>(self.GetComponentsInChildren<T>());
	}
	
	public static List<T> GetComponentsSelfChildren<T>(this Component self)
		where T : Component
	{
		return new List<T>(self.GetComponentsInChildren<T>());
	}
	
	public static void SetLayerRecursively(this GameObject go, int layerNumber)
	{
		// Passing true includes inactive children, and the object itself is included as well.
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
		{
			trans.gameObject.layer = layerNumber;
		}
	}
}
