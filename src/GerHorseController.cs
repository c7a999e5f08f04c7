/*
 * Puts the horse on AnimalsLayer and, two seconds after Start or each OnEnable, makes its 2D
 * collider ignore the left and right borders so it passes through them.
 */
using System.Collections;
using UnityEngine;
using TouchScript.Gestures;
using Vectrosity;

public class GerHorseController : AnimalController {

	private float InitialDelay = 2f;
	
	protected override void Awake () {
	
		base.Awake();
		gameObject.layer = LayerMask.NameToLayer("AnimalsLayer");
		
	}
	
	protected override void Start () {
		
		base.Start ();
		StartCoroutine(disableCollision());
	}
	
	protected override void OnEnable(){
		StartCoroutine(disableCollision());
	}
	
	IEnumerator disableCollision(){
		// Only borders that exist and are active after the wait are found.
		yield return new WaitForSeconds(InitialDelay);
		
		SCR_Border[] borders = FindObjectsOfType<SCR_Border>();
		foreach (SCR_Border border in borders){
			if (border.BorderSide==BorderSide.Right || border.BorderSide==BorderSide.Left){
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(), border.GetComponent<Collider2D>());
			}
		}
	}
	
}
