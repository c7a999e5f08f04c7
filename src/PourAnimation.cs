/*
 * On entering a trigger tagged animationTag, plays the pour animation and starts any assigned
 * particles on a fixed sorting layer and order; isInteracting is set and never cleared here.
 */
using UnityEngine;

public class PourAnimation : MonoBehaviour {

	public ParticleSystem particles;

	public bool isInteracting = false;
	
	public string pourAnimation = "Pour";
	public string animationTag = "Pour";

	protected virtual void OnTriggerEnter(Collider other){
		
		print (" INteracting ");
		if (other.CompareTag(animationTag)) {
			
			GetComponent<Animation>().Play(pourAnimation);
			if(particles){
				particles.Play();
				particles.gameObject.GetComponent<Renderer>().sortingLayerName = "Interior";
				particles.gameObject.GetComponent<Renderer>().sortingOrder = 16;
			}

			isInteracting = true;
		}
	}
}
