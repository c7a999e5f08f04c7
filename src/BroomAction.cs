/*
 * Swings this object around its z axis with particles while a press is held, and stops on release.
 * The gesture handlers and the two public methods only set isRotating. Update reads that flag each
 * frame to drive the swing, or to stop the particles and, if snapToStartPosition is set, restore
 * the start pose.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Layers; 
using TouchScript.Gestures;
using UnityEngine.Sprites;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TouchScript.Events;


	public class BroomAction : MonoBehaviour {
		
		public ParticleSystem particleSytem;
		public bool snapToStartPosition;
		

		public float minAngle = -50;
		public float maxAngle = 50;
		public float speed = 1f;
		
		Vector3 startPosition;
		bool isRotating;

		
		void Start () {
			particleSytem.Stop();
			startPosition = transform.position;
		}
		
		
		void OnEnable () {
			if(GetComponent<PressGesture>() != null)
				GetComponent<PressGesture>().Pressed += startHandler;
			if(GetComponent<ReleaseGesture>() != null)
				GetComponent<ReleaseGesture>().Released += releasedHandler;
		}
		
		void OnDisable() {
			if(GetComponent<PressGesture>() != null)
				GetComponent<PressGesture>().Pressed -= startHandler;
			if(GetComponent<ReleaseGesture>() != null)
				GetComponent<ReleaseGesture>().Released -= releasedHandler;
		}
		
		/// <summary>
		/// Lets other scripts drive the swing without gestures; null arguments are fine because the
		/// handlers ignore them.
		/// </summary>
		public void StartExternal () 
		{
			startHandler (null, null);
		}
		public void ReleaseExternal () 
		{
			releasedHandler (null, null);
		}
		
		void startHandler(object sender, System.EventArgs e) {
			isRotating = true;
		}
		
		void releasedHandler(object sender, System.EventArgs e) {
			isRotating = false;
		}
		
		void Update () {
		
			if(isRotating) {
			
				// The phase follows the global clock, not the press, so a swing resumes mid-arc:
				// with speed 1, t=0 gives -50, t=0.5 gives 0, t=1 gives 50, and then it swings
				// back.
				float angle = Mathf.LerpAngle(minAngle, maxAngle, Mathf.PingPong(Time.time / speed, 1));
				transform.eulerAngles = new Vector3(0, 0, angle);
				particleSytem.Play();
			} else {
				particleSytem.Stop();	
				if(snapToStartPosition) {
					transform.eulerAngles = new Vector3(0, 0, 0);
					transform.position = startPosition;
				}
			}
		}
	}
