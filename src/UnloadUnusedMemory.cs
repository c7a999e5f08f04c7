/*
 * Frees unused assets and forces a garbage collection when the object awakes.
 */
using UnityEngine;

public class UnloadUnusedMemory : MonoBehaviour {

	void Awake(){
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
