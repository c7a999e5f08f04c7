/*
 * Rolls a ball sideways after a pan on this object, provided the ball has not been lifted a unit
 * or more above its start. The pan handler turns the gesture's horizontal delta into a clamped
 * speed and raises startRolling. Update applies that speed as velocity once, then damps it on
 * every frame.
 */
using System;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript.Layers; 
using TouchScript.Events;


	public class RollingBall : MonoBehaviour {
		public GameObject ballRigidBody;
		public float speed = 20f;
		public Transform ballPosition;
		public float mass = 1;
		private bool startRolling;
		private float force;
		private Vector3 originalPosition;
		private float delta;
		private bool isRolling;
		private PanGesture gesture;
		
		void Awake() {
			gesture = GetComponent<PanGesture>();
		}
		
		
		// Use this for initialization
		void Start () {
			originalPosition = ballPosition.position;
		}
		
		// Update is called once per frame
		void Update () {
			if(startRolling) {
				ballRigidBody.GetComponent<Rigidbody>().velocity = new Vector3(force, 0, 0);
				isRolling = true;
				startRolling= false;
			 	
			}
			
			if(isRolling) {
			    
			    
				if(Mathf.Abs(ballRigidBody.GetComponent<Rigidbody>().velocity.x) > 0) {
					// Dividing by 1.01 each frame also zeroes y and z, and the decay is per frame,
					// not per second: a speed of 20 falls to about 7.4 after 100 frames.
					ballRigidBody.GetComponent<Rigidbody>().velocity = new Vector3(ballRigidBody.GetComponent<Rigidbody>().velocity.x/1.01f, 0, 0);
				} 
			}
		}
		
		protected void OnEnable ()
		{
			GetComponent<PanGesture>().PanCompleted += HandlePanned;
		}
		
		protected void OnDisable ()
		{
			GetComponent<PanGesture>().PanCompleted -= HandlePanned;
		}
		protected virtual void HandlePanned(object sender, EventArgs e)
		{
			Debug.Log(ballPosition.position.y - originalPosition.y);
			if(ballPosition.position.y - originalPosition.y < 1 ) {
				Debug.Log("Start Rolling....");
				delta = gesture.LocalDeltaPosition.x;
				ballRigidBody.GetComponent<Rigidbody>().mass = mass;
			
			
				// Non-zero deltas under 5 in size are pushed out to ±5, and the result is clamped
				// to ±20. With speed 20, a delta of 2 becomes 5, then 100, then 20, so any
				// non-zero pan gives full speed.
				if(delta > -5 && delta < 0) {
					delta = -5;
				}
				else if (delta < 5 && delta > 0) {
					delta = 5;
				}
				force = delta * speed;
			
				Debug.Log("Delta: "+delta);
			
				if (force > 20)
					force = 20f;
				else if (force < -20) {
					force = -20f;
				}
				startRolling = true;
			
		} else {
			isRolling = false;
		}
	}
}
