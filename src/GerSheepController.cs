/*
 * Adds sheared-state handling to the shared animal behaviour. Each frame, sheared Animator state
 * tags are mapped to Spine animations of the same name. While the Animator transitions from an
 * unsheared Idle, Move or Rest state into its sheared version, the fur particles play and the fur
 * pile is shown at the sheep's position. As with the horse, collisions with the side borders are
 * ignored after a delay.
 */
using System.Collections;
using UnityEngine;
using TouchScript.Gestures;
using Vectrosity;

public class GerSheepController : AnimalController
{
	/// <summary>
	/// Seconds to wait before side-border collisions are ignored.
	/// </summary>
	private float InitialDelay = 2f;
	public GameObject furPile;
	private ParticleSystem furbitsPS;
	
	protected override void Awake ()
	{
        	base.Awake ();

     	}
     	
     	protected override void Start ()
	{
		base.Start ();

		faceRight = true;
		// Takes the first ParticleSystem on this object or its children.
		furbitsPS = GetComponentInChildren<ParticleSystem>();
		StartCoroutine(disableCollision());
	}
	
	protected override void OnEnable(){
		StartCoroutine(disableCollision());
	}
	
	IEnumerator disableCollision(){
		yield return new WaitForSeconds(InitialDelay);
		
		SCR_Border[] borders = FindObjectsOfType<SCR_Border>();
		foreach (SCR_Border border in borders){
			if (border.BorderSide==BorderSide.Right || border.BorderSide==BorderSide.Left){
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border.GetComponent<Collider2D>());
			}
		}
	}
	
	protected override void Update ()
	{

		base.Update ();
		if (animator) {
			AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo (0);

			// Each branch checks the current Spine animation so SetAnimation runs once on entering
			// the state rather than every frame.
			if (currentBaseState.IsTag ("idleSheared") && skeletonAnimation.AnimationName != "idleSheared") {
				skeletonAnimation.state.SetAnimation (0, "idleSheared", true);
			} else if (currentBaseState.IsTag ("eatSheared") && skeletonAnimation.AnimationName != "eatSheared") {
				// Eating plays once, then the queued looping idleSheared follows with no delay.
				skeletonAnimation.state.SetAnimation (0, "eatSheared", false);
				skeletonAnimation.state.AddAnimation (0, "idleSheared", true, 0f);
				} else if (currentBaseState.IsTag ("moveSheared") && skeletonAnimation.AnimationName != "moveSheared") {
				skeletonAnimation.state.SetAnimation (0, "moveSheared", true);
				// Walking speed is restored on entering the sheared move state.
				speed = speedX;
			} else if (currentBaseState.IsTag ("restSheared") && skeletonAnimation.AnimationName != "restSheared") {
				skeletonAnimation.state.SetAnimation (0, "restSheared", true);
			}

			//exit away from the animations
			if (animator.IsInTransition (0)) {
				// Names are full Base Layer paths; these calls run on each frame the matching
				// transition lasts, not once.
				AnimatorTransitionInfo transitionInfo = animator.GetAnimatorTransitionInfo (0);

				if (transitionInfo.IsName ("Base Layer.Idle -> Base Layer.IdleSheared")
				    || transitionInfo.IsName ("Base Layer.Move -> Base Layer.MoveSheared")
				    || transitionInfo.IsName ("Base Layer.Rest -> Base Layer.RestSheared")) {
					//State is about to change to sheared state
					if (furbitsPS != null) {
						furbitsPS.Play ();
					}
					if (furPile != null) {
						furPile.transform.position = transform.position;
						// The pile must carry a GerFurPile component, whose show flag is set here.
						furPile.GetComponent<GerFurPile> ().show = true;
					}
				}
			}
		}
	}	
}
