/*
 * Slides a door sideways by a fixed 2.5 units when tapped, and moves the tapped sprite to the
 * Transparent sorting layer. BeginDoorAnimation toggles isOpen, records the start time and picks
 * the endpoints. Update then lerps the door by elapsed time times speed over the slide distance.
 * ResetDoorPosition stops the slide and snaps the door to its start on the next Update.
 */
using UnityEngine;


using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DoorActionSlide : MonoBehaviour {

	private const float SLIDE_AMOUNT = 2.5f;
	public bool slideLeft = true;
	public float speed = 1.0f;
	public GameObject door;
	
	public bool isOpen = false;
	protected float rotation;
	protected Vector3 pivot;
	protected int curRotation;
	private SpriteRenderer sprite;

	protected bool initialized;

	private Vector3 startDoor;
	private Vector3 endDoor;
	private Vector3 currentDestination;
	private Vector3 startingLocation;
	private float startTime;
	private bool closeDoor;
	
	void Awake ()
	{
		sprite = GetComponent<SpriteRenderer>();
		startDoor = door.transform.position;
		if (slideLeft) {
			endDoor = new Vector3(startDoor.x - SLIDE_AMOUNT, startDoor.y, startDoor.z);
		} else {
			endDoor = new Vector3(startDoor.x + SLIDE_AMOUNT, startDoor.y, startDoor.z);
		}
	}
	
	void OnDoorClick() {
		
		// BeginDoorAnimation toggles isOpen before calling this. A door that has just become open
		// therefore moves from startDoor to endDoor, and one just closed moves back.
		if (!isOpen) {
			startingLocation = endDoor;
			currentDestination = startDoor;
		}
		else {
			startingLocation = startDoor;
			currentDestination = endDoor;
		}
	}
	
	virtual protected void Update ()
	{
		if (initialized) {

			float distanceCovered = (Time.time - startTime) * speed;
			// Vector3.Lerp clamps the fraction at 1, so the door rests at the destination once
			// enough time has passed; at speed 1 it arrives after 2.5 seconds.
			float fractionOfJourney = distanceCovered / SLIDE_AMOUNT;

			door.transform.position = Vector3.Lerp(startingLocation, currentDestination, fractionOfJourney);
		} 		
		if (!initialized && closeDoor) {
			door.transform.position = startDoor;
			isOpen = false;
			closeDoor = !closeDoor;
		}
	}
	
	virtual public void BeginDoorAnimation() {
		startTime = Time.time;
		isOpen = !isOpen;
		initialized = true;
		rotation = 0;
		OnDoorClick();
	}
	
	virtual protected void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += doorHandler;
	}
	
	protected void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= doorHandler;
	}
	
	protected void doorHandler(object sender, System.EventArgs e)
	{
		sprite.sortingLayerName = "Transparent";
		BeginDoorAnimation();
	}

	public void ResetDoorPosition() {
		initialized = false;
		closeDoor = true;
	}
}
