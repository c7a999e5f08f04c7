/*
 * On each tap of the object's TapGesture, sets the Animator trigger named by triggerWord, GoMove
 * by default. With no TapGesture nothing is subscribed, and with no Animator the tap only logs.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class AnimalsBehaviourOnTap : MonoBehaviour {


	

	public string triggerWord = "GoMove";



	
	
	void OnEnable(){
		if( GetComponent<TapGesture>() != null){

			GetComponent <TapGesture>().Tapped +=  tapHandler;
		}
	}
	
	void OnDisable(){
		if( GetComponent<TapGesture>() != null){
			
			GetComponent <TapGesture>().Tapped -=  tapHandler;
		}
	}

	//virtual do they can be overriden
	protected virtual void tapHandler(object sender, System.EventArgs e){


			// The Animator is looked up again on every tap rather than stored.
			Animator animator = gameObject.GetComponent<Animator>();
			if(animator != null){
				print (" setting trigger !");


				animator.SetTrigger(triggerWord);




			}else{
				
				Debug.Log(" animator cannot be found ");
			}

	}





}
