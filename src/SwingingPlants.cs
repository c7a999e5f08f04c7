/*
 * Pushes this object's Rigidbody sideways in the direction a pan starts.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;


	public class SwingingPlants : MonoBehaviour {

		public SimplePanGesture pan;
		
		// Use this for initialization
		void Start () {
			
			if (!pan) if ((pan = GetComponent<SimplePanGesture>()) == null) return;
		}
		
		void OnEnable() {
			// OnEnable runs before Start, so this lookup is what lets the first subscription
			// happen.
			if (!pan) pan = GetComponent<SimplePanGesture>();
			if(pan != null)
				pan.PanStarted += handlerPanned;
			
		}
		
		void OnDisable() {
			if(pan != null)
				pan.PanStarted -= handlerPanned;
			
		}
		
		void handlerPanned(object sender, System.EventArgs e) {
			// Acceleration mode ignores mass, and a zero horizontal delta adds nothing.
			if(pan.WorldDeltaPosition.x > 0) {
			
				GetComponent<Rigidbody>().AddForce (200f,0f,0f,ForceMode.Acceleration);
			}
			else if(pan.WorldDeltaPosition.x < 0) {
				GetComponent<Rigidbody>().AddForce(-200f,0f,0f,ForceMode.Acceleration);
			}
		}
	}
