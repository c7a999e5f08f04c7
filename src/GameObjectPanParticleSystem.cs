/*
 * Plays one particle system, plus an optional second one, when the object is panned. Each Panned
 * event grows their start size until maxNumberOfContacts steps have been taken. Ending the pan
 * stops only the main system. Reset stops both systems and restores the start sizes captured in
 * Start. This object needs a PanGesture.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using TouchScript.Examples.CameraControl;
using TouchScript.Gestures;

public class GameObjectPanParticleSystem : ResetObject
{
	public ParticleSystem gameObjectParticleSystem;
	public ParticleSystem otherParticleSystem;

	public int maxNumberOfContacts = 3;
	public float sizeIncrement = 0.5f;

	/// <summary>
	/// Counts the growth steps taken; Play is called while it is 0 or once a release has stopped the main system.
	/// </summary>
	private int numberOfContact;
	private float particleSystemStartSize, otherSystemStartSize;

	void Start()
	{
		// Sizes are captured once so Reset can undo any growth.
		particleSystemStartSize = gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize;
		if (otherParticleSystem != null) {
			otherSystemStartSize = otherParticleSystem.GetComponent<ParticleSystem>().startSize;
		}
	}

	protected void OnEnable()
	{
		GetComponent<PanGesture>().Panned += panHandler;
		GetComponent<PanGesture>().PanCompleted += releasedHandler;
	}
	
	protected void OnDisable()
	{
		GetComponent<PanGesture>().Panned -= panHandler;
		GetComponent<PanGesture>().PanCompleted -= releasedHandler;
	}

	protected void panHandler(object sender, EventArgs e)
	{	
		if (numberOfContact == 0 || !gameObjectParticleSystem.isPlaying)
		{
			gameObjectParticleSystem.Play();
			if (otherParticleSystem != null) otherParticleSystem.Play();
		}
		// With the defaults of 3 and 0.5 and a start size of 1, three Panned events give size 2.5,
		// and later events change nothing.
		if (numberOfContact < maxNumberOfContacts)
		{
			numberOfContact++;
			//increase particle system
			ModifyParticleSystem();
		}
	}

	protected void releasedHandler(object sender, EventArgs e)
	{
		// The second system keeps playing after release until Reset stops it.
		gameObjectParticleSystem.Stop();
	}

	private void ModifyParticleSystem()
	{
		//modify particle size
		gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize = gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize + sizeIncrement;
		if (otherParticleSystem != null) {
			otherParticleSystem.GetComponent<ParticleSystem>().startSize = otherParticleSystem.GetComponent<ParticleSystem>().startSize + sizeIncrement;
		}
	}

	public override void Reset()
	{
		numberOfContact = 0;
		gameObjectParticleSystem.Stop();
		gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize = particleSystemStartSize;
		if (otherParticleSystem != null) {
			otherParticleSystem.Stop();
			otherParticleSystem.GetComponent<ParticleSystem>().startSize = otherSystemStartSize;
		}
	}
}
