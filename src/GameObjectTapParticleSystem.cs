/*
 * Each tap plays gameObjectParticleSystem and grows its start size by sizeIncrement, up to
 * maxNumberOfContacts times, and stamps the tap time. FixedUpdate later starts
 * otherParticleSystem, grows it and stops the first system. Reset restores both start sizes
 * captured in Start and clears the tap count.
 */
using UnityEngine;
using TouchScript.Gestures;

public class GameObjectTapParticleSystem : ResetObject
{
	public ParticleSystem gameObjectParticleSystem;
	public ParticleSystem otherParticleSystem;
	public int maxNumberOfContacts = 3;
	public float  sizeIncrement = 0.5f;
	public float delayTime = 1.0f;

	private int numberOfContact = 0;
	private float particleSystemStartSize;
	/// <summary>
	/// Time of the latest tap; zero means no pending hand-off to the other system.
	/// </summary>
	private float otherParticleTimer = 0.0f;
	private float otherSystemStartSize;

	private void Start()
	{
		particleSystemStartSize = gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize;
		if (otherParticleSystem != null)
		{
			otherSystemStartSize = otherParticleSystem.GetComponent<ParticleSystem>().startSize;
		}
	}

	private void FixedUpdate()
	{
		if (otherParticleTimer > 0 && otherParticleSystem != null)
		{
			float value = Time.time - otherParticleTimer;
			// With delayTime 1, a tap at 10.0s fires on the first fixed step where Time.time lies
			// between 11.0 and 11.5. The timer is then cleared so the hand-off happens once.
			if (value > delayTime && value < delayTime + 0.5f)
			{
				otherParticleTimer = 0.0f;
				if (!otherParticleSystem.isPlaying)
				{
					otherParticleSystem.Play();
				}
				otherParticleSystem.GetComponent<ParticleSystem>().startSize = otherParticleSystem.GetComponent<ParticleSystem>().startSize + sizeIncrement;
				gameObjectParticleSystem.Stop();
			}
		}
	}

	protected void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += tapHandler;
	}

	protected void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= tapHandler;
	}

	protected void tapHandler(object sender, System.EventArgs e)
	{
		gameObjectParticleSystem.Play();
		otherParticleTimer = Time.time;
		// Taps beyond the limit still replay the system and restart the timer but no longer grow
		// the size.
		if (numberOfContact < maxNumberOfContacts){
			numberOfContact++;	
			ModifyParticleSystem();
		}
	}

	private void ModifyParticleSystem()
	{
		gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize = gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize + sizeIncrement;
	}

	public override void Reset()
	{
		gameObjectParticleSystem.Stop();
		gameObjectParticleSystem.GetComponent<ParticleSystem>().startSize = particleSystemStartSize;
		numberOfContact = 0;
		if (otherParticleSystem != null)
		{
			otherParticleSystem.Stop();
			otherParticleSystem.GetComponent<ParticleSystem>().startSize = otherSystemStartSize;
		}
	}
}
