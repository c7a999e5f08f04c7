/*
 * A drag ending on the toaster lowers the lever, hides the toast and starts a five-second timer.
 * Toasted then advances the state to toasted on the first run, or burnt on the second, and shows
 * the toast. It also turns on the toast's gravity and collider, moves the touch object home and
 * raises the lever. A reset timer started by eating, or by a second run, restores the start state
 * 15 seconds later.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
public class Toaster : MonoBehaviour {
	public GameObject toast;
	public Collider toastCollider;
	private Vector3 originalToastPosition;
	public GameObject toastTouch;
	public Sprite[] toastSprites;
	private SpriteRenderer toastRenderer;
	private int toastState;
	private float toastTimer;
	public float resetTimer;
	public SpriteRenderer lever;

	private bool isToasted;
	private bool isBurnt;
	private bool leverPushed;


	enum ToastState { StartState, Toasted, Burnt}

	void Awake() {
		originalToastPosition = toastTouch.transform.position;
		toastRenderer = toast.GetComponent<Renderer> () as SpriteRenderer;
		// The toast cannot be touched or fall until the first toasting finishes.
		toastCollider.GetComponent<Collider> ().enabled = false;
		toastCollider.GetComponent<Rigidbody> ().useGravity = false;
		leverPushed = true;
	}

	void FixedUpdate() {
		if (toastTimer > 0) {
			float checkTime = Time.time - toastTimer;
			// The timer fires only on a step inside the 0.05-second window: set at 20.0, a
			// FixedUpdate at 25.02 calls Toasted, which zeroes the timer.
			if (checkTime > 5 && checkTime < 5.05f) {
				Toasted ();
			}
		}

		if (resetTimer > 0) {
			float checkTime = Time.time - resetTimer;
			if (checkTime > 15 && checkTime < 15.05f) {
				ResetToast ();
			}
		}
	}

	void OnEnable() {
		GetComponent<PanGesture>().PanCompleted += releasedHandler;
	}

	void OnDisable() {
		GetComponent<PanGesture>().PanCompleted -= releasedHandler;
	}


	private void releasedHandler(object sender, System.EventArgs e)
	{
		// leverPushed is true while the lever is up, so it drops by 0.4 only once per cycle and
		// Toasted raises it again.
		if (leverPushed) {
			lever.transform.position = new Vector3 (lever.transform.position.x, lever.transform.position.y - .4f, lever.transform.position.z);
			leverPushed = false;
		}
		// Only state 0 gives a plain toasting; later runs go through BurntToast, which also starts
		// the reset timer.
		if (toastState == (int)ToastState.StartState) {
			Toast ();
		} else
			BurntToast ();
	}


	private void Toast() {
		toast.GetComponent<Renderer> ().enabled = false;
		toastTimer = Time.time;
	}

	private void Toasted() {
		// The first run goes 0→1 and shows sprite 1; the second goes 1→2 and shows sprite 3. Index
		// 0 is the start sprite and 2 the eaten one, so four sprites are needed.
		toastState++;
		if(toastState == 1 ) {
			isToasted = true;
			toastRenderer.sprite = toastSprites [1];
		} else if (toastState == 2) {
			isBurnt = true;
			toastRenderer.sprite = toastSprites [3];
		}

		toastTimer = 0;

		toast.GetComponent<Renderer> ().enabled = true;
		toastCollider.GetComponent<Rigidbody> ().useGravity = true;
		toastCollider.GetComponent<Collider> ().enabled = true;
		toastTouch.transform.position = originalToastPosition;

		lever.transform.position = new Vector3 (lever.transform.position.x, lever.transform.position.y + .4f, lever.transform.position.z);
		leverPushed = true;
	}

	public void EatToast() {
		if (isToasted && !isBurnt) {
			toastRenderer.sprite = toastSprites [2];
		}
	}


	private void BurntToast() {
		Toast ();
		// The reset counts from the release, so it includes the five-second toasting: release at
		// 0, burnt toast at 5, reset at 15.
		resetTimer = Time.time;
	}

	public void ResetToast() {
		toastState = 0;
		toastTimer = 0;
		resetTimer = 0;
		toastRenderer.sprite = toastSprites [0];
		toastTouch.transform.position = originalToastPosition;
		isBurnt = false;
		isToasted = false;
	}
}
