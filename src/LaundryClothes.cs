/*
 * Handles a piece of laundry dragged between a washer, a dryer and a crate, moving from Dirty to
 * Wet to Dry to Folded. On release it checks what it snapped to. If that machine's door is open,
 * it drops inside, joins the machine's containing list and stays locked until the cycle ends; if
 * the door is shut, it returns to where the drag began. WashingMachine calls StartCycle on
 * everything it contains. FixedUpdate spins the clothing around the machine while it runs, then
 * puts it back at the snap point when the machine stops.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class LaundryClothes : GameObjectInteractWithSpecificObjects {

	/// <summary>
	/// Added to the sorting order while the item is dragged so it draws above its surroundings, and
	/// removed on release.
	/// </summary>
	private const int LAYER_BOOST = 30;
	private const float MACHINE_SIZE = 2f;
	
	public enum WashingState  {
		Dirty,
		Wet,
		Dry,
		Folded
	}

	public GameObject clothing;
	private SpriteRenderer sp;
	public WashingMachine washer;
	public WashingMachine dryer;
	public GameObject crate;

	public DoorAction washingDoor;
	public DoorAction dryingDoor;

	public Vector3 snapToWasherPoint;
	public Vector3 snapToDryerPoint;
	public Vector3 snapToFoldedPoint;

	public Sprite foldedSprite;
	public Sprite washerSprite;
	public Sprite dryerSprite;

	private float rotation;
	private int rotationTarget = 360;
	private Sprite originalSprite;
	private Vector3 snappedPosition;
	private Quaternion originalRotation;
	private Vector3 originalScale;

	public WashingState washingState;
	private bool canMove = true;

	private int layerInside; 
	private int layerOutside;
	
	// Use this for initialization
	protected override void Start () {	
		base.Start();

		clothing.GetComponent<Collider>().enabled = false;
		originalScale = clothing.transform.localScale;
		originalRotation = clothing.transform.rotation;

		sp = this.GetComponent<Renderer>() as SpriteRenderer;
		originalSprite = sp.sprite;
		layerOutside = this.GetComponent<Renderer>().sortingOrder;
		// Two orders below the resting order; used while the item sits inside a machine.
		layerInside = this.GetComponent<Renderer>().sortingOrder - 2;
	}
	
	private void FixedUpdate() {
		if (objectIsSnapped) {
			WashingMachine machine = objectSnappedTo.GetComponentInChildren<WashingMachine>();
			if (machine) {
				if (machine.isWashing) {
					// Turns at 360 degrees per second about the machine's position on the z axis.
					// The accumulated rotation resets after each full turn, so the spin repeats.
					float amountToTurn = rotationTarget * Time.deltaTime;
					if (Mathf.Abs(rotation) < Mathf.Abs(rotationTarget)) {
						Vector3 pivot = objectSnappedTo.transform.position;

						clothing.transform.RotateAround(pivot, Vector3.forward, amountToTurn);
						rotation += amountToTurn;
					}
					else {
						rotation = 0;
					}
				}
				else if (!canMove) {
					canMove = true;
					if (machine == washer) {
						ResetWashingPosition(true);
					}
					else if (machine == dryer) {
						ResetWashingPosition(false);
					}
				}
			}
		}
	}

	public void ResetWashingPosition(bool flag) {
		if (flag) {
			clothing.transform.position = snapToWasherPoint;
			clothing.transform.rotation = originalRotation;
		}
		else {
			clothing.transform.position = snapToDryerPoint;
			clothing.transform.rotation = originalRotation;
		}
	}
	
	public override void BeginMove() {
		base.BeginMove();
		this.GetComponent<Renderer>().sortingOrder += LAYER_BOOST;

		// Remembered so that a release onto a closed machine, or ReturnToHome while snapped, can
		// put the item back here.
		snappedPosition = transform.position;

		if (objectIsSnapped) {
			WashingMachine machine = objectSnappedTo.GetComponentInChildren<WashingMachine>();
			if (machine) {
				// Picking the item up removes it from its machine's list, so it no longer takes
				// part in that machine's cycle.
				machine.containing.Remove(this);
			}
		}
	}
	
	protected override void ObjectReleased() {
		base.ObjectReleased();

		this.GetComponent<Renderer>().sortingOrder -= LAYER_BOOST;

		if (objectIsSnapped) {
			if (objectSnappedTo == washer.gameObject) {
				if (washingDoor.isOpen) {
					this.GetComponent<Renderer>().sortingOrder = layerInside;
					clothing.transform.position = snapToWasherPoint;
					canMove = false;
					washer.containing.AddLast(this);
				}
				else {
					this.GetComponent<Renderer>().sortingOrder = layerOutside;
					transform.position = snappedPosition;
				}
			}
			else if (objectSnappedTo == dryer.gameObject) {
				if (dryingDoor.isOpen) {
					this.GetComponent<Renderer>().sortingOrder = layerInside;
					clothing.transform.position = snapToDryerPoint;
					canMove = false;
					dryer.containing.AddLast(this);
				}
				else {
					this.GetComponent<Renderer>().sortingOrder = layerOutside;
					transform.position = snappedPosition;
				}
			}
			else if (objectSnappedTo == crate) {
				this.GetComponent<Renderer>().sortingOrder = layerOutside;

				// Dry clothes dropped on the crate become folded and shrink to half size; clothes
				// that are already folded are only repositioned.
				if (washingState == WashingState.Dry) {
					washingState = WashingState.Folded;
					sp.sprite = foldedSprite;
					transform.localScale = new Vector3(originalScale.x * 0.5f, originalScale.y * 0.5f, 1);
				}
				if (washingState == WashingState.Folded) {
					clothing.transform.position = snapToFoldedPoint;
					clothing.transform.rotation = Quaternion.identity;
				}
			}
		}
		else {
			this.GetComponent<Renderer>().sortingOrder = layerOutside;
		}
	}

	public void StartCycle(WashingMachine machine) {
		if (machine == washer) {
			washingState = WashingState.Wet;
			sp.sprite = washerSprite;
			clothing.transform.localScale = new Vector3(originalScale.x - 0.25f, originalScale.y - 0.25f, originalScale.z);
		}
		else if (machine == dryer) {
			// Only wet or folded clothes can be dried; dirty clothes keep their state in the
			// dryer.
			if (washingState == WashingState.Wet || washingState == WashingState.Folded) {
				print ("Drying");
				washingState = WashingState.Dry;
				sp.sprite = dryerSprite;
				clothing.transform.localScale = new Vector3(originalScale.x - 0.25f, originalScale.y - 0.25f, originalScale.z);
			}
		}
	}

	public override void ReturnToHome() {
		if (objectIsSnapped) {
			transform.position = snappedPosition;
		}
		else {
			base.ReturnToHome();
		}
	}
	
	public override void Enable() {
		clothing.GetComponent<Collider>().enabled = true;
	}

	public override void Reset() {
		canMove = true;
		washingState = WashingState.Dirty;
		clothing.GetComponent<Collider>().enabled = false;
		sp.sprite = originalSprite;
		clothing.transform.localScale = originalScale;
		base.ReturnToHome();
	}
}
