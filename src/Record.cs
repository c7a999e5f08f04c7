/*
 * Each draggable record remembers its start position. When a drag ends, a record that is not
 * playing and overlaps the shared player's collider is inserted into it, and the record always
 * jumps back to its start. While playing, the record is hidden and cannot be touched; Remove shows
 * it again when the player swaps it out.
 */
using UnityEngine;
using TouchScript.Gestures;

public class Record : MonoBehaviour {
	public AudioClip music;
	/// <summary>
	/// RecordPlayer.Start sets this, so it must have run before any drag ends.
	/// </summary>
	public static RecordPlayer player;

	[HideInInspector]
	public bool playing;
	private Vector3 startingPosition;

	public void Start() {
		startingPosition = transform.position;
	}

	public void Update() {
		if (playing) {
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
		}

	}

	protected virtual void OnEnable() {
		if (GetComponent<PanGesture> () != null) {
			GetComponent<PanGesture> ().PanCompleted += CheckInserted;
		}
	}
	
	protected virtual void OnDisable() {
		if (GetComponent<PanGesture>() != null) {
			GetComponent<PanGesture> ().PanCompleted -= CheckInserted;
		}
	}
	
	private void CheckInserted(object sender, System.EventArgs e)
	{
		if (!playing) {
			if (GetComponent<Collider>().bounds.Intersects(player.GetComponent<Collider>().bounds)){
				player.InsertRecord(this);
			} 
		} 
		transform.position = startingPosition;
	}

	public void Remove() {
		playing = false;
		GetComponent<Renderer>().enabled = true;
		GetComponent<Collider>().enabled = true;
	}
}
