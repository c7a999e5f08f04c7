/*
 * Turns two hand objects every frame to show the system's local time.
 */
using UnityEngine;


	public class ClockAnimate : MonoBehaviour {
		
		
		
		
		public GameObject hours;
		public GameObject minutes;
		
		public float currentHourRotationForTwelve = 90;

		private float _hoursToDegrees = 30f;
		private float _minutesToDegrees = 6;
		
		// Use this for initialization
		void Start () {
			
				
		}
		
		// Update is called once per frame
		void Update () {
			
			System.DateTime time = System.DateTime.Now;
			// Each hour turns the hand -30 degrees from the 12 o'clock angle, so at 3:30 the hand
			// sits at 90 - 105 = -15 degrees. The minute hand steps -6 degrees per minute and
			// ignores seconds.
			hours.transform.localRotation = Quaternion.Euler(0, 0, currentHourRotationForTwelve + (time.Hour + time.Minute / 60f) * -_hoursToDegrees);
			minutes.transform.localRotation = Quaternion.Euler(0, 0, time.Minute * -_minutesToDegrees);
		}
	
	} 
