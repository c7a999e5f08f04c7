using UnityEngine;

public class SliderBarDisableObjects : SliderBar {

	public GameObject[] disableGameObjects;
	public BoxCollider disableBoxCollider;


	void Awake(){
		// Don't allow objects to be played with beforehand
		for(int i=0;i<disableGameObjects.Length;i++){
			disableGameObjects[i].GetComponent<Collider>().enabled = false;
		}
	}

	void FixedUpdate(){
		// If the slider goes past the disableBoxCollider's X region
		// allow the collider's to come in

		if(slider.transform.position.x >  disableBoxCollider.transform.position.x ){
			for(int i=0;i<disableGameObjects.Length;i++){
				disableGameObjects[i].GetComponent<Collider>().enabled = true;
			}
		} 
		else
		{
			for(int i=0;i<disableGameObjects.Length;i++){
				disableGameObjects[i].GetComponent<Collider>().enabled = false;
			}
		}
	}
}
