/*
 * Drives a particle effect from a pan gesture. While the object is dragged, each new overlap of
 * its collider bounds with the target's collider starts the particles or makes them bigger. The
 * target's collider is on only between pan start and release. A flag counts each overlap once and
 * is re-armed only after the bounds separate. Release resets the count, puts the object back at
 * the position Start recorded, and stops the particles.
 */
using UnityEngine;

public class ActionObjectParticleSystem : MonoBehaviour
{
	
	public int maxNumberOfContacts=3;
	public float sizeIncrement=0.5f;
	
	public ParticleSystem actionParticleSystem;

	public GameObject objectToInteractWith;
	private int numberOfContact=0;
	private Vector3 originalPosition;
	/// <summary>
	/// Re-armed when the bounds stop overlapping, so one continuous overlap counts as a single
	/// contact.
	/// </summary>
	private bool shouldIncrementContact=false;
	
	void Start ()
	{
		originalPosition=transform.position;
		objectToInteractWith.GetComponent<Collider>().enabled=false;
	}

	protected void OnEnable()
	{
		GetComponent<TouchScript.Gestures.PanGesture>().PanStarted += startHandler;
		GetComponent<TouchScript.Gestures.PanGesture>().Panned +=panHandler;
		GetComponent<TouchScript.Gestures.PanGesture>().PanCompleted += releasedHandler;
	}
	protected void OnDisable()
	{
		GetComponent<TouchScript.Gestures.PanGesture>().PanStarted -= startHandler;
		GetComponent<TouchScript.Gestures.PanGesture>().Panned -=panHandler;
		GetComponent<TouchScript.Gestures.PanGesture>().PanCompleted -= releasedHandler;
	}
	protected void startHandler (object sender, System.EventArgs e)
	{
		shouldIncrementContact=true;
		objectToInteractWith.GetComponent<Collider>().enabled=true;
	}
	
	
	protected void panHandler(object sender, System.EventArgs e)
	{
		Bounds boundsParticleSystem=GetComponent<Collider>().bounds;
		Bounds boundsActionObject=objectToInteractWith.GetComponent<Collider>().bounds;
		bool intersects=boundsParticleSystem.Intersects(boundsActionObject);
		
		if (intersects && shouldIncrementContact)
		{
			shouldIncrementContact=false;
			if(numberOfContact==0)
			{
				// Only the first contact of a drag starts the particles; later contacts only
				// enlarge them.
				actionParticleSystem.Play();
			}
			
			
			// Each drag adds at most maxNumberOfContacts increments to startSize, e.g. 3 × 0.5 =
			// 1.5 with the defaults.
			if (numberOfContact<maxNumberOfContacts)
			{
				print(" number of Contact "+ numberOfContact);
				numberOfContact++;
				ModifyParticleSystem();
			}
		}
		
		if (!intersects)
		{
			shouldIncrementContact=true;
		}	
	}
	protected void releasedHandler(object sender, System.EventArgs e)
	{
		numberOfContact=0;
		shouldIncrementContact=true;
		objectToInteractWith.GetComponent<Collider>().enabled=false;
		transform.position=originalPosition;
		actionParticleSystem.Stop();

	}
	
	private void ModifyParticleSystem ()
	{
		ParticleSystem ps=actionParticleSystem.GetComponent<ParticleSystem>();
		ps.startSize=ps.startSize+sizeIncrement;
		
	}
}
