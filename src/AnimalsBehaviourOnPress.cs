/*
 * Fires an Animator trigger when the object's PressGesture is pressed and another when its
 * ReleaseGesture releases, Hang and Land by default. Both gestures must be on this object, because
 * the handlers are attached on enable.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class AnimalsBehaviourOnPress : MonoBehaviour {

	public string triggerPress = "Hang";
	public string triggerRelease = "Land";

	
	private Animator anim;
	
	// Use this for initialization
	protected virtual void Start () {
		
		anim = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	protected virtual void  Update () {

	}


	void OnEnable(){

		
		GetComponent <PressGesture>().Pressed +=  HandlePressed;
		
		GetComponent <ReleaseGesture>().Released +=  HandleReleased;
	}

	void HandleReleased (object sender, EventArgs e)
	{
		if (anim != null)
		{
			
			anim.SetTrigger(triggerRelease);
			
		}
	}
	
	/// <summary>
	/// Virtual so a subclass can replace the press reaction. The release handler can't be
	/// overridden.
	/// </summary>
	protected virtual void HandlePressed (object sender, EventArgs e)
	{

		
		if (anim != null)
		{
			
			anim.SetTrigger(triggerPress);
			
			
		}
		
	}

	
	void OnDisable(){

		GetComponent <PressGesture>().Pressed -=  HandlePressed;
		GetComponent <ReleaseGesture>().Released -=  HandleReleased;
	}

}
