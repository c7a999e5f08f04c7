/*
 * Snapshots the transform in Awake and restores position, rotation and scale each time a simple
 * pan completes. Without a SimplePanGesture component, nothing is wired up.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;

public class ReturnToOrigPosAfterDrag : MonoBehaviour {

	private Quaternion originalRotation;
	private Vector3 originalLocation;
	private Vector3 originalScale;
	/// <summary>
	/// Awake runs before any gesture can fire, so the snapshot is the pose at load, not the pose
	/// before each drag.
	/// </summary>
	void Awake(){
		originalLocation = transform.position;
		originalRotation = transform.rotation;
		originalScale = transform.localScale;
	}
	
	void OnEnable(){
		if(GetComponent<SimplePanGesture>() != null){
			GetComponent<SimplePanGesture>().PanCompleted += handlerPanCompleted;
		}
		
	}
	
	void OnDisable(){
		if(GetComponent<SimplePanGesture>() != null){
			GetComponent<SimplePanGesture>().PanCompleted -= handlerPanCompleted;
		}

	}
	
	void handlerPanCompleted(object sender, System.EventArgs e){
		transform.position = originalLocation;
		transform.rotation = originalRotation;
		transform.localScale = originalScale;
	}
}
