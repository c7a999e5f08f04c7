/*
 * Plays a clip at the object's position once per pan gesture. The first Panned event plays it, and
 * completing the pan re-arms it.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;

public class PlayAudioOnceOnPan : MonoBehaviour {

	public AudioClip myClip;
	private bool playedAudio;
	// Use this for initialization
	protected virtual void Start () {
		playedAudio = false;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}
	
	protected virtual void OnEnable(){
		GetComponent<SimplePanGesture>().PanCompleted += HandlePanCompleted;
		GetComponent<SimplePanGesture>().Panned += HandlePanned;
		GetComponent<SimplePanGesture>().PanStarted += HandlePanStarted;
		
	}
	
	protected virtual void HandlePanStarted(object sender, System.EventArgs e){
		
	}
	
	protected virtual void HandlePanCompleted(object sender, System.EventArgs e){
		playedAudio = false;
	}
	
	protected virtual void HandlePanned(object sender, System.EventArgs e){
		// A missing clip is skipped silently, and the flag stays false.
		if(!playedAudio && myClip != null){
			AudioSource.PlayClipAtPoint(myClip, this.transform.position);
			playedAudio = true;
		}
	}
	
	protected virtual void OnDisable(){
		GetComponent<SimplePanGesture>().Panned -= HandlePanned;
		GetComponent<SimplePanGesture>().PanCompleted -= HandlePanCompleted;
		GetComponent<SimplePanGesture>().PanStarted -= HandlePanStarted;
	}
}
