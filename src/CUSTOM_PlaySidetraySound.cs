using UnityEngine;

public class CUSTOM_PlaySidetraySound : MonoBehaviour {
	public AudioClip sound;

	/// <summary>
	/// Plays the clip at the main camera's position, and does nothing when none is assigned.
	/// </summary>
	public void OnClick () {
		if (sound != null) {
			AudioSource.PlayClipAtPoint (this.sound, Camera.main.transform.position);
		}
	}
}
