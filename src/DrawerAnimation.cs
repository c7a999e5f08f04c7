/*
 * Slides a tapped drawer along z between its starting depth and zPosition. It shows the open
 * sprite while moving and switches to the closed sprite after a close finishes.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DrawerAnimation : MonoBehaviour {

	public float zPosition;
	public Sprite openSprite;
	public Sprite closedSprite;
	public SpriteRenderer spriteRenderer;

	private bool animateDrawer;
	private bool isOpen;
	private float originalZPosition;
	private float startTime;
	public float journeyLength = 5f;
	private Vector3 moveDrawerTo;
	
	void Awake ()
	{
		originalZPosition = this.transform.position.z;
	}
	
	virtual protected void FixedUpdate ()
	{
		if (animateDrawer) {
			float distanceCovered = (Time.time - startTime);
			float fractionOfJourney = distanceCovered / journeyLength;
			// Lerping from the current position covers a growing share of the remaining gap each
			// tick, so the motion eases out. With journeyLength 5, the drawer stops once 4.9
			// seconds have passed.
			transform.position = Vector3.Lerp(transform.position, moveDrawerTo, fractionOfJourney);
			
			if (Mathf.Abs(fractionOfJourney) >= Mathf.Abs(0.98f)) {
				animateDrawer = false;

				if (!isOpen) {
					spriteRenderer.sprite = closedSprite;
				}
			}
		}
	}
	
	void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += drawerHandler;
	}
	
	void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= drawerHandler;
	}

	void drawerHandler(object sender, System.EventArgs e)
	{
		BeginDrawerAnimation();
	}

	void BeginDrawerAnimation() {
		isOpen = !isOpen;
		startTime = Time.time;
		animateDrawer = true;
		if (!isOpen) {
			// Only z changes; x and y are kept from the moment of the tap.
			moveDrawerTo = new Vector3(transform.position.x, transform.position.y, originalZPosition);
		}
		else {
			moveDrawerTo = new Vector3(transform.position.x, transform.position.y, zPosition);
		}
		spriteRenderer.sprite = openSprite;
	}
}
