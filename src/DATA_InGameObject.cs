/*
 * Holds an object's composition type and the clip played on collision.
 */
using UnityEngine;

public class DATA_InGameObject : MonoBehaviour
{
	public CompositionType CompositionType;
	public AudioClip OnCollisionAudio;
}
