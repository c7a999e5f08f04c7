/*
 * The pitcher is dragged with a pan gesture. Starting a drag enables the target collider. Ending a
 * drag with pitcherCollider overlapping the target fills the pitcher, if the water is showing and
 * the pitcher is not already full. Filling plays a clip, shows the pouring sprite, sets the state
 * to Full and starts a timer that shows the full sprite about two seconds later. PourWater lowers
 * the level one step per pour and resets the jug when it reaches Empty.
 */
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public class WaterPitcher : MonoBehaviour {
	
	public GameObject pitcher,pitcherCollider;
	public Sprite[] pitcherSprites;
	public GameObject water;
	public AudioClip myClip;
	public GameObject objectToInteractWith;

	public bool isOverlapping;

	private SpriteRenderer pitcherRenderer;
	private int pitcherState;
	public bool isFull;
	private bool isWaterOn = true;
	private float pouringTimer;

	/// <summary>
	/// The values index pitcherSprites: Empty 0, HalfFull 1, Full 2, Pouring 3, so four sprites are
	/// needed.
	/// </summary>
	enum PitcherState {Empty, HalfFull, Full, Pouring};

	void Awake() {
		pitcherRenderer = pitcher.GetComponent<Renderer> () as SpriteRenderer;
		pitcherRenderer.sprite = pitcherSprites [(int)PitcherState.Empty];
		isWaterOn = water.GetComponent<Renderer> ().enabled;
		objectToInteractWith.GetComponent<Collider> ().enabled = false;

	}

	private void FixedUpdate()
	{
		if (pouringTimer > 0) {
			float checkTime = Time.time - pouringTimer;
			// Only a physics step 2 to 2.05 seconds after filling swaps in the full sprite.
			if (checkTime > 2 && checkTime < 2.05f) {
				print (" we are now full");
				pitcherRenderer.sprite = pitcherSprites [(int)PitcherState.Full];
			}
		}
	}

	private void OnEnable() 
	{
		GetComponent<PanGesture>().PanStarted += startHandler;
		GetComponent<PanGesture>().PanCompleted += releasedHandler;

	}
	private void OnDisable() 
	{
		GetComponent<PanGesture> ().PanStarted -= startHandler;
		GetComponent<PanGesture> ().PanCompleted -= releasedHandler;
	}
	

	private void startHandler(object sender, System.EventArgs e)
	{
		objectToInteractWith.GetComponent<Collider> ().enabled = true;
	}

	private void releasedHandler(object sender, System.EventArgs e)
	{

		bool collision = pitcherCollider.GetComponent<Collider>().bounds.Intersects(objectToInteractWith.GetComponent<Collider>().bounds);
		if (collision) {
			FillWater();
		}
	}

	private void FillWater() {
		// Whether water is available is read again from the water renderer's enabled flag on each
		// fill.
		isWaterOn = water.GetComponent<Renderer> ().enabled;
		if (isWaterOn && !isFull) {
			AudioSource.PlayClipAtPoint (myClip,transform.position); 
			pitcherRenderer.sprite = pitcherSprites [(int)PitcherState.Pouring];
			pitcherState = (int)PitcherState.Full;
			isFull = true;
			pouringTimer = Time.time;
		}
	}

	public void PourWater() {
		if (pitcherState != (int)PitcherState.Empty) {
			// From Full (2), the first pour shows HalfFull (sprite 1). The second reaches Empty
			// and calls ResetWaterJug, which clears isFull, so one fill serves two cups.
			pitcherState = pitcherState - 1;
			pitcherRenderer.sprite = pitcherSprites [pitcherState];
			if (pitcherState == (int)PitcherState.Empty) {
				ResetWaterJug ();
			}
		}
	}

	public void ResetWaterJug() {
		print ("resetting the water jug");
		pitcherState = (int)PitcherState.Empty;
		pouringTimer = 0;
		isOverlapping = false;
		isFull = false;
		isWaterOn = water.GetComponent<Renderer> ().enabled;
		pitcherRenderer.sprite = pitcherSprites [(int)PitcherState.Empty];
	}
}
