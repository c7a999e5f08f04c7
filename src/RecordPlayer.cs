/*
 * Holds at most one Record. Start registers this player for Record and RecordPlayerKnob and loads
 * a preassigned record's clip. InsertRecord swaps records, restores the old one, and resets the
 * graphic. It restarts audio only if playback is on. ToggleAudio pauses or resumes playback, and
 * Update spins the graphic while playing.
 */
using UnityEngine;

public class RecordPlayer : MonoBehaviour {
	public Record currentRecord;
	public SpriteRenderer playingGraphic;

	public bool playing;

	public float recordSpeed = 0.5f;

	// Use this for initialization
	void Start () {
		Record.player = this;
		RecordPlayerKnob.player = this;

		if (currentRecord) {
			playingGraphic.enabled = true;
			GetComponent<AudioSource>().clip = currentRecord.music;
			currentRecord.playing = true;
		} else {
			playingGraphic.enabled = false;
		}

		if (playing) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (playing) {
			// Turns recordSpeed degrees per frame, so speed follows frame rate: 0.5 at 60 fps is
			// 30 degrees per second.
			playingGraphic.transform.Rotate(Vector3.back, recordSpeed);
		}
	}



	public void InsertRecord(Record record) {
		if (currentRecord) {
			currentRecord.Remove();
		} else {
			playingGraphic.enabled = true;
		}
		
		currentRecord = record;
		record.playing = true;
		
		GetComponent<AudioSource>().clip = record.music;
		// Each new record starts from the identity rotation.
		playingGraphic.transform.rotation = Quaternion.identity;
		
		if (playing) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void ToggleAudio() {
		if (playing) {
			GetComponent<AudioSource>().Pause();
		} else {
			GetComponent<AudioSource>().Play();
		}
		playing = !playing;
	}
}
