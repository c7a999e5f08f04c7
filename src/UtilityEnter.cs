/*
 * Opens a door after a tap. The tap only sets a flag; the next Update disables this object's
 * collider, returns the slider to the position recorded in Start, then starts the DoorAction
 * animation.
 */
using UnityEngine;

public class UtilityEnter : MonoBehaviour {

	public SliderBar slider;
	public GameObject door;

	private DoorAction doorScript;
	private bool moveSliderBack;
	private Vector3 originalPosition;
	 
	void Awake () {
		doorScript = door.GetComponent<DoorAction>();

		disableCollider();
	}

	void Start () {
		originalPosition = slider.transform.position;
	}

	void Update () {
		if(moveSliderBack){
			disableCollider();

			slider.transform.position = originalPosition;

			// The position was just set to the original, so the distance is 0 and the door starts
			// in the same frame.
			if(Vector3.Distance( slider.transform.position, originalPosition) < 1f){
				moveSliderBack = false;

				StartEntryAnimation();
			}
		}
	}

	private void StartEntryAnimation(){
		doorScript.BeginDoorAnimation();
	}

	private void StartSliderAnimation(){
		moveSliderBack = true;
	}

	void OnEnable () 
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += animationHandler;
	}
	
	void OnDisable () 
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= animationHandler;
	}

	private void animationHandler(object sender, System.EventArgs e)
	{
		StartSliderAnimation ();
	}

	private void disableCollider(){
		GetComponent<Collider>().enabled = false;
	}
}
