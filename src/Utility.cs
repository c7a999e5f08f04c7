/*
 * On the next physics step after changedActivity is set, shows or hides the renderer, plays or
 * stops the optional particles, then clears the flag.
 */
using UnityEngine;

public class Utility : MonoBehaviour {

	public bool changedActivity;
	public bool isActive = true;
	public ParticleSystem part;

	void FixedUpdate () {
		if(changedActivity){
			transform.GetComponent<Renderer>().enabled = isActive;
			changedActivity = false;

			if(part != null){
				if(isActive){
					part.Play ();
				}else{
					part.Stop ();
				}
			}
		}
	}
}
