/*
 * Animal controller that plays a goat drink animation and its sound. Two seconds after Start or
 * enable, it stops colliding with the border on the scene's far side.
 */
using UnityEngine;
using System.Collections;

public class GoatController : CatController {

	private const float InitialDelay = 2f;

	protected override void Awake() {
		base.Awake ();
	}

	protected override void Start() {
		base.Start ();
		StartCoroutine (disableCollision ());
	}

	protected override void OnEnable() {
		StartCoroutine (disableCollision ());
	}

	protected override void Update() {
		base.Update ();
		mapAnimationToStateMachine ();
	}

	/// <summary>
	/// Maps the animation to state machine.
	/// </summary>
	private void mapAnimationToStateMachine() {
		if (animator) {
			// The name check stops the drink animation from restarting every frame while the state
			// stays tagged "drink".
			if (animator.GetCurrentAnimatorStateInfo(0).IsTag("drink") && (skeletonAnimation.AnimationName != AnimationName.drink.ToString())) {

				skeletonAnimation.state.SetAnimation(0, AnimationName.drink.ToString(), false);
				// Queued to loop once the single drink pass ends.
				skeletonAnimation.state.AddAnimation(0, AnimationName.idle.ToString(), true, 0f);
				playEatingSound();
			} 
		}
	}

	private void playEatingSound() {
		if (eatingSound != null) {
			animalAudioSource.clip = eatingSound;
			animalAudioSource.Play();
		}
	}

	private IEnumerator disableCollision() {
		 // The delay gives the scene's borders time to exist before they are looked up.
		 yield return new WaitForSeconds (InitialDelay);
		SCR_Border[] borders = FindObjectsOfType<SCR_Border> ();
		string level = Application.loadedLevelName;
		foreach(SCR_Border border in borders) {
			// In a scene named with "Right" the left border is ignored, and in one named with
			// "Left" the right border is ignored.
			if (level.Contains("Right") && border.BorderSide == BorderSide.Left) {
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border.GetComponent<Collider2D>());
			}

			if (level.Contains("Left") && border.BorderSide == BorderSide.Right) {
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border.GetComponent<Collider2D>());
			}
		}
	}
}
