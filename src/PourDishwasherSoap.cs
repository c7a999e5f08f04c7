/*
 * Lets the base pour logic run in a physics step only while the dishwasher door is rotated far
 * enough, and adds bubbles whenever the base plays its particles.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PourDishwasherSoap : PlayAnimationOnTransform {

	public GameObject dishwasherDoor;
	public ParticleSystem bubbles;

	protected override void FixedUpdate(){
		// Reads the x component of the rotation quaternion, not an Euler angle.
		if (dishwasherDoor.transform.rotation.x >= .8f) {
			base.FixedUpdate ();
		}

	}

	protected override void PlayParticles() {
		base.PlayParticles ();
		bubbles.Play ();
	}


}
