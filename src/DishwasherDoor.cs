/*
 * Adds a timed wash cycle to the door behaviour of DoorActionAxis. When the door is closed and a
 * dish has set canStartWashing, Update records the start time and blocks opening. Between 2 and
 * 2.5 seconds later it unblocks opening and cleans every dish. If the door is still closed, it
 * then opens it and plays sparkles when the soap's doSparkle is set.
 */
using System;
using UnityEngine;

public class DishwasherDoor : DoorActionAxis {

	public DishwasherSoap soap;
	public Animation sparkleAnimation;
	public GameObject sparkles;
	public DishesSnapToObject[] dishes;
	private float washTimer;
	public bool canStartWashing;
	private bool canOpen = true;

	// Use this for initialization
	protected override void Awake () {
		sparkleAnimation.Stop ();
		sparkles.SetActive (false);

		base.Awake ();
	}

	// Update is called once per frame
	void Update () {
	
		// washTimer == 0 means no cycle is running, so a new one cannot start in the middle of
		// another.
		if (!isOpen && washTimer == 0 && canStartWashing) {
			canStartWashing = false;
			canOpen = false;
			StartWashing ();
		}

		if (washTimer > 0) {
			float checkTime = Time.time - washTimer;
			// The end step runs on a frame that lands in the window: a start at 10.0 and a frame
			// at 12.1 finish the cycle, and washTimer = 0 stops it repeating.
			if (checkTime > 2 && checkTime < 2.50f) {
				canOpen = true;
				CleanSprites ();
				washTimer = 0;

				if (!isOpen) {
					BeginDoorAnimation (null, null);
					if (soap.doSparkle) {
						sparkles.SetActive (true);
						sparkleAnimation.Play ();
					}
				}
			}
		}
	}

	public void StartWashing() {
		washTimer = Time.time;
	}


	public override void BeginDoorAnimation(System.Object sender, System.EventArgs e) {
		// While a wash runs, canOpen is false, so any call to open the door is ignored.
		if (canOpen) {
			base.BeginDoorAnimation (sender, e);
		}
	}


	private void CleanSprites() {
		canStartWashing = false;
		for (int i = 0; i < dishes.Length; ++i) {
			dishes [i].CleanDishes();
		}
	}


	/// <summary>
	/// Clearing the soap's doSparkle means the next wash only sparkles if soap is added again.
	/// </summary>
	public void ResetAnimation() {
		washTimer = 0;
		sparkleAnimation.Stop ();
		sparkles.SetActive (false);
		soap.doSparkle = false;
	}

}
