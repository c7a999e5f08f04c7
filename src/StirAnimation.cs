/*
 * Swings a sprite and runs three particle systems while a pan is in progress, keeping the sprite
 * inside stirArea at a fixed height. Pan start and end only set isRotating. Update then drives the
 * swing or the reset, clamps x, pins y and moves the particles along with the sprite.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Layers; 
using TouchScript.Gestures.Simple;

public class StirAnimation : MonoBehaviour {

	public float minAngle = -50;
	public float maxAngle = 50;
	public float speed = 1f;
	
	public Transform animateSprite;
	public ParticleSystem particles;
	public ParticleSystem stoveParticles;
	public Transform stirArea;
	public Transform touchCollider;
	public ParticleSystem boilParticles;
	
	private BoxCollider stirCollider;
	private BoxCollider spriteCollider;
	private bool isRotating;
	
	private float originalYPosition;
	private float originalParticleYPosition;
	
	void OnEnable () {
		if(GetComponent<SimplePanGesture>() != null) {
			GetComponent<SimplePanGesture>().PanStarted += HandlePanStarted;
			GetComponent<SimplePanGesture>().PanCompleted += HandlePanCompleted;
		}
	}
	
	void OnDisable() {
		if(GetComponent<SimplePanGesture>() != null) {
			GetComponent<SimplePanGesture>().PanStarted -= HandlePanStarted;
			GetComponent<SimplePanGesture>().PanCompleted -= HandlePanCompleted;
		}
	}
	
	void HandlePanStarted (object sender, EventArgs e)
	{
		isRotating = true;
	}
	
	void HandlePanCompleted (object sender, EventArgs e)
	{
		isRotating = false;
		// Moves touchCollider to where the sprite ended up after the drag.
		touchCollider.transform.position = animateSprite.position;
	}

	// Use this for initialization
	void Start () {
		isRotating = false;
		stirCollider = stirArea.GetComponent<BoxCollider>();
		
		// If either collider is missing, Start returns before stopping the particles and recording
		// the original y values, which then stay 0.
		if(!stirCollider){
			return;
		}
		
		spriteCollider = animateSprite.GetComponent<BoxCollider>();
		
		if(!spriteCollider) {
			return;
		}
		
		particles.Stop();
		stoveParticles.Stop();
		boilParticles.Stop();
		
		originalYPosition = animateSprite.position.y;
		originalParticleYPosition = particles.gameObject.transform.position.y;
	} 
	
	// Update is called once per frame
	void Update () {
	
		if(isRotating) {
		
			float angle = Mathf.LerpAngle(minAngle, maxAngle, Mathf.PingPong(Time.time / speed, 1));
			animateSprite.transform.eulerAngles = new Vector3(0, 0, angle);
			
			// Only the main system is checked; the other two start and stop with it, so they stay
			// in step.
			if(particles.isStopped) {
				particles.Play();
				stoveParticles.Play();
				boilParticles.Play();
			}
		} else {
			animateSprite.transform.eulerAngles = new Vector3(0, 0, 0);
			if(particles.isPlaying) {
				particles.Stop();
				stoveParticles.Stop();
				boilParticles.Stop();
			}
		}
	 	
		
		//horizontally clamp animatedSprite so it doesn't cross the boundaries of the stirArea;
		if(animateSprite.position.x + spriteCollider.size.x/2 >  stirArea.position.x + stirArea.GetComponent<BoxCollider>().size.x - .5f) {
			// The right limit is stirArea's x plus its full collider width minus 0.5, and the left
			// limit is its x minus that width plus 1, in unscaled collider units. With the area at
			// x 0 and 4 wide and a sprite 1 wide, the sprite's centre stays between -2.5 and 3.
			animateSprite.position = new Vector3(stirArea.position.x + stirArea.GetComponent<BoxCollider>().size.x - spriteCollider.size.x/2 - .5f, animateSprite.position.y, animateSprite.position.z);
		} else if(animateSprite.position.x - spriteCollider.size.x/2 < stirArea.position.x - stirArea.GetComponent<BoxCollider>().size.x + 1) {
			animateSprite.position = new Vector3(stirArea.position.x - stirArea.GetComponent<BoxCollider>().size.x + spriteCollider.size.x/2 + 1, animateSprite.position.y, animateSprite.position.z);
		}
		
		// Pins y to the start height every frame, so dragging can only move the sprite sideways.
		animateSprite.position = new Vector3(animateSprite.position.x, originalYPosition, animateSprite.position.z);
		
		//move particles with sprite
		particles.gameObject.transform.position = new Vector3(animateSprite.position.x, originalParticleYPosition - 0, particles.gameObject.transform.position.z);
		 
	}
}
