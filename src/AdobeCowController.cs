/*
 * Specialises AnimalController for a cow with walking speed 0.9 and running speed 2. Two seconds
 * after Start and after each enable, its 2D collider ignores every left or right SCR_Border, so it
 * can pass the side edges.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class AdobeCowController : AnimalController {


	private float InitialDelay = 2f;

	protected override void Awake ()
	{
		base.Awake ();//add extra functionality as well as overridin


		speedX = 0.9f;
		speedXRunning = 2f;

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
		
		
		
	}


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
