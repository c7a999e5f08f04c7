/*
 * Switches a checkerboard between a resting view and a zoomed view on each tap, and shows the tray
 * and pieces only while zoomed. Awake records the board's starting transform and hides the tray
 * and pieces. The tap handler flips zoomIn, and FixedUpdate eases everything toward whichever side
 * zoomIn selects on every physics step.
 */
using UnityEngine;
using TouchScript.Gestures;


	public class Checkers : MonoBehaviour {

	
		bool zoomIn;
		/// <summary>
		/// Stays false until the first tap, so FixedUpdate leaves the scene as Awake set it up.
		/// </summary>
		bool isInitalized;
		
		public Vector3 originalPosition;
		public GameObject checkerBoardObject;
		public Vector3 moveBoardto;
		public Vector3 originalScale;
		public Vector3 scaleTo;
		
		
		public GameObject tray;
		public Vector3 trayOriginalScale;
		public Vector3 trayOriginalPosition;
		public Vector3 moveTrayto;
		public Vector3 scaleTrayto;
		
		public GameObject checkerPieces;
		
		
		void Awake () {
			// Overwrites any inspector values for the resting pose with the board's actual
			// starting transform.
			originalScale = checkerBoardObject.transform.localScale;
			originalPosition = checkerBoardObject.transform.position;
			
			tray.GetComponent<Renderer>().enabled = false;
			trayOriginalScale = tray.transform.localScale;
			trayOriginalPosition = tray.transform.position;
			
			foreach(Transform t in checkerPieces.GetComponentsInChildren<Transform>()) {
				SpriteRenderer renderer = t.GetComponentInChildren<SpriteRenderer>();
				if(renderer) {
					renderer.enabled = false;
				}
			}
		}
		
		void FixedUpdate () {
			if(isInitalized) {
				if(zoomIn) {
					// A Lerp factor of 0.5 halves the remaining gap each physics step: a gap of 8
					// units becomes 4, 2, 1, so the board closes in quickly but never lands
					// exactly on the target.
					checkerBoardObject.transform.position = Vector3.Lerp(checkerBoardObject.transform.position, moveBoardto, 0.5f);
					checkerBoardObject.transform.localScale = Vector3.Lerp(checkerBoardObject.transform.localScale, scaleTo, 0.5f);
				
					tray.GetComponent<Renderer>().enabled = true;
					tray.transform.position = Vector3.Lerp(tray.transform.position, moveTrayto, 0.5f);
					tray.transform.localScale = Vector3.Lerp(tray.transform.localScale, scaleTrayto, 0.5f);
				
					foreach(Transform t in checkerPieces.GetComponentsInChildren<Transform>()) {
						SpriteRenderer renderer = t.GetComponentInChildren<SpriteRenderer>();
						if(renderer) {
							renderer.enabled = true;
						}
					}
				} else {
					checkerBoardObject.transform.position = Vector3.Lerp(checkerBoardObject.transform.position, originalPosition, 0.5f);
					checkerBoardObject.transform.localScale = Vector3.Lerp(checkerBoardObject.transform.localScale, originalScale, 0.5f);
					
					// Zooming out only hides the tray; its position and scale stay where zooming
					// in left them.
					tray.GetComponent<Renderer>().enabled = false;
					
					foreach(Transform t in checkerPieces.GetComponentsInChildren<Transform>()) {
						SpriteRenderer renderer = t.GetComponentInChildren<SpriteRenderer>();
						if(renderer) {
							renderer.enabled = false;
						}
					}
				}
			}
		}
		
		
		void OnEnable () {
			// Requires a TapGesture on the same object.
			GetComponent<TapGesture>().Tapped += BookZoom;
		}
		
		void OnDisable(){
			GetComponent<TapGesture>().Tapped -= BookZoom;
		}
		
		void BookZoom(object sender, System.EventArgs e)
		{
			zoomIn = !zoomIn;
			isInitalized = true;
		}
	} 
