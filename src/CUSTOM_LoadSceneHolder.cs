/*
 * Marker component, found and destroyed by CUSTOM_LoadSceneDestroyer after a level load.
 */
using UnityEngine;

public class CUSTOM_LoadSceneHolder : MonoBehaviour {
}
