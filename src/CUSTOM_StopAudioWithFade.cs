/*
 * When the event fires, lowers the AudioSource's volume linearly from 1 to 0 over FadeDuration
 * seconds, then stops it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]

public class CUSTOM_StopAudioWithFade: ActionEvent {
	
	public float FadeDuration = 1f;
	public override void OnEvent() {
		StartCoroutine("FadeAudio");
	}
	
	private IEnumerator FadeAudio() {
		float t = 0;
		while(t <= FadeDuration) {
			t += Time.deltaTime;
			// For example, with FadeDuration 2, the volume is 0.75 after 0.5 s. The source stops
			// on the first frame where t reaches FadeDuration.
			float volumeFromT = 1-t/FadeDuration;
			if(volumeFromT <= 0f) {
				gameObject.GetComponent<AudioSource>().Stop();
			} else {
				gameObject.GetComponent<AudioSource>().volume = Mathf.Clamp01(volumeFromT);
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
