/*
 * Makes a dragged animal swing. When a pan starts, it fires the Animator's Hang trigger and saves
 * the position. While panning, each frame tilts it toward an angle that grows with the horizontal
 * drag. When the pan completes, it fires Land and snaps back to the saved position and original
 * rotation. The SimplePanGesture handlers are attached on enable and removed on disable.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;
using System;

public class AnimalsBehaviourOnPan : MonoBehaviour {

	public float deltaHorzTolerance;

	private const string triggerHang =  "Hang";
	private const string triggerLand =  "Land";
	private const float smooth = 2f;
	
	const float increaseInHeight = 3f;
	const float tiltAngle = 2f;

	private Animator anim;
	bool panning = false;

	private Vector3 origPos;
	private Vector3 prePos;

	private Quaternion origRot;
	

	// Use this for initialization
	protected virtual void Start () {

		anim = GetComponent<Animator>();
		origPos = transform.position;
		origRot = transform.rotation;
		prePos = origPos;

		panning = false;

	}
	
	// Update is called once per frame
	protected virtual void Update () {

		if (panning) {
			
			
			// Negated so that a drag to the right gives a negative z angle. Example: a delta x of
			// 3 gives -3, which beats a tolerance of 1, so the target is -6 degrees, and Slerp
			// covers 2·deltaTime of the remaining turn each frame. Drags inside the tolerance
			// leave the tilt unchanged.
			float speed = -1f * GetComponent<SimplePanGesture>().WorldDeltaPosition.x;
			
			if(speed > deltaHorzTolerance || speed < -1f * deltaHorzTolerance){
				
				
				float clampedSpeed = speed*2;
				
				Quaternion target = Quaternion.Euler(0, 0, clampedSpeed);
				transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime*smooth);
				
				
			}

		}

	}
	
	void OnEnable(){
		GetComponent <SimplePanGesture>().PanStarted += HandlePanStarted;
		GetComponent <SimplePanGesture>().Panned  += HandlePanned;
		GetComponent <SimplePanGesture>().PanCompleted += HandlePanCompleted;
	}
	
	void OnDisable(){

		GetComponent <SimplePanGesture>().PanStarted -= HandlePanStarted;
		GetComponent <SimplePanGesture>().Panned -= HandlePanned;
		GetComponent <SimplePanGesture>().PanCompleted -= HandlePanCompleted;
		
	}
	
	protected virtual void HandlePanCompleted (object sender, EventArgs e)
	{
		
		if (anim != null)
		{
			
			anim.SetTrigger(triggerLand);
			
		}
		
		panning = false;
		
		// prePos was taken when the pan began, so the animal returns there rather than staying
		// where it was dropped.
		transform.position = prePos;
		transform.rotation = origRot;

	}
	
	protected virtual void HandlePanned (object sender, EventArgs e)
	{
		panning = true;
		
	}
	
	protected virtual void HandlePanStarted (object sender, EventArgs e)
	{
		if (anim != null)
		{
			
			anim.SetTrigger(triggerHang);
		}
		
		
		prePos = transform.position;
		
	}
}
