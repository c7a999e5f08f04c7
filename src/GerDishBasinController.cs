using UnityEngine;

public class GerDishBasinController : MonoBehaviour {

	public int physicsLayer  = 17;
	public string dirtyDishTag = "GerDirtyDish";

	public string ControllerTrigger = "CleanIt";

	public bool canReceiveItems = true;


	void Awake(){
		gameObject.layer = physicsLayer;
	}

	void OnTriggerEnter (Collider other) {
		//draw babling particles
		ParticleSystem characterBable = GetComponentInChildren<ParticleSystem> ();
		if(characterBable != null){
			characterBable.Play();
		}

	}

	void OnTriggerExit(Collider other){
		//if we are colliding with the dirty dish
		if(other.tag == dirtyDishTag){
			if(canReceiveItems){
			
				GameObject otherGO = other.transform.parent.gameObject; 
				//means you pulled it out of the bottom basin
			
				if(otherGO != null){
					Animator otherAnimator = otherGO.GetComponent<Animator> ();
					if (otherAnimator != null) {
						otherAnimator.SetTrigger (ControllerTrigger);
					} else {
						Debug.Log ("Animator doesn't exist on this gameobject");
					}
				}else{
					Debug.Log("dish game object is null");
				}
			}
		}
	}
}
