/*
 * Each pan start advances to the next name in animationClips, wrapping after the last, and plays
 * it. OnEnable and OnDisable add and remove the handler, so the PanGesture must be a
 * SimplePanGesture.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PanAnimationSwapper : MonoBehaviour {

	public string[] animationClips;
	int animNumber = 0; // which animation we are currently playing;

	public Animation animator;

	protected void OnEnable () {
		((SimplePanGesture)GetComponent<PanGesture>()).PanStarted += pannedHandler;
	}
	
	protected void OnDisable () {
		((SimplePanGesture)GetComponent<PanGesture>()).PanStarted -= pannedHandler;
	}

	protected void pannedHandler(object sender, System.EventArgs e)	{

		// The index rises before playing, so the first pan plays clip 1.
		animNumber ++;
		if (animNumber >= animationClips.Length){
			animNumber = 0;
		}
		animator.Play (animationClips [animNumber]);
	}
}
