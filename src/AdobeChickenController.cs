/*
 * Specialises AnimalController for a chicken with walking speed 1.3 and running speed 2.7. After
 * the base animation mapping, it maps the Animator's peck and fly tags to Spine animations. Two
 * seconds after Start or any enable, its collider stops colliding with left and right borders.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class AdobeChickenController : AnimalController {

	private float InitialDelay = 2f;

	protected override void Awake ()
	{
		base.Awake ();//add extra functionality as well as overridin


		speedX = 1.3f;
		speedXRunning = 2.7f;

	}
	protected override void Start(){

		base.Start ();
		StartCoroutine (disableCollision ());
	}

	protected override void OnEnable(){

		StartCoroutine (disableCollision ());
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		
		if(animator){
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0); 
			
			
			// Peck plays once and then queues a looping peck, so pecking continues while the
			// Animator stays in that state. The name check keeps it from restarting every frame.
			if(info.IsTag("peck") && skeletonAnimation.AnimationName != AnimationName.peck.ToString()){
				
				
				
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.peck.ToString(), false);
				skeletonAnimation.state.AddAnimation (0, AnimationName.peck.ToString(), true, 0);
				
				haveChoosenNextAction = false;
			}
			else if(info.IsTag("fly") && skeletonAnimation.AnimationName != AnimationName.fly.ToString()){
				
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.fly.ToString(), true);
				
				
			}

		}

	}

	/// <summary>
	/// The two-second wait lets the scene's borders exist before they are looked up. Only borders
	/// present at that moment are ignored.
	/// </summary>
	IEnumerator disableCollision() {

		yield return new WaitForSeconds (InitialDelay);

		SCR_Border[] borders = FindObjectsOfType<SCR_Border>();

		foreach (SCR_Border border in borders) {
			if(border.BorderSide == BorderSide.Right || border.BorderSide == BorderSide.Left){
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(),border.GetComponent<Collider2D>());
			}


		}
	}
	

	
}
