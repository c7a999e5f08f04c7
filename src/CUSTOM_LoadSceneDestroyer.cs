/*
 * After each level load, immediately destroys the object of the first CUSTOM_LoadSceneHolder
 * found.
 */
using UnityEngine;

public class CUSTOM_LoadSceneDestroyer : MonoBehaviour {

	public void OnLevelWasLoaded (int level) {
		CUSTOM_LoadSceneHolder thing = FindObjectOfType<CUSTOM_LoadSceneHolder>();
		if (thing != null) {
			DestroyImmediate(thing.gameObject);
		}
	}
}
