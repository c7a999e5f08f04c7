/*
 * When the linked action object reports that it is snapped, steps this sprite through
 * growingSprites, one image per growingDelay seconds. After the last image it shows the first
 * sprite again, moves the action object back to where it started and clears its snapped flag, so
 * the cycle can repeat.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class GrowingPlant : MonoBehaviour {

	public ActionObjectToSpecificObject actionObject;
	
	public float growingDelay = 2.5f;
	public Sprite[] growingSprites;
	float growTimer;
	int indexOfGrowth;
	bool isGrowing;
	
	SpriteRenderer sp;
	
	Vector3 originalPosition;

	protected virtual void Start () {
		sp = GetComponent<Renderer>() as SpriteRenderer;
		originalPosition = actionObject.transform.position;
	}
	
	void FixedUpdate () {
	
		if(growTimer > 0)
		{
			float time = Time.time - growTimer;
			
			
			// A step fires on a FixedUpdate within half a second after the delay. GrowPlant then
			// restarts the timer, so each window gives one step.
			if (time > growingDelay && time < (growingDelay + .5f))
			{
				GrowPlant();
			}
		}

		if(actionObject.objectIsSnapped && !isGrowing)
		{
			StartGrowing();
		}
	}
	
	void StartGrowing()
	{
		isGrowing = true;
		growTimer = Time.time;
		// Index 0 is the resting image, so snapping shows index 1 at once. This needs at least two
		// sprites.
		indexOfGrowth ++;
		sp.sprite = growingSprites[indexOfGrowth];
	}
	
	void GrowPlant()
	{
		
		// With 4 sprites: the snap shows 1, then 2 and 3 after each delay, and the next delay
		// resets to 0.
		if(indexOfGrowth >= growingSprites.Length - 1)
		{
			growTimer = 0f;
			sp.sprite = growingSprites[0];
			actionObject.transform.position = originalPosition;
			indexOfGrowth = 0;
			actionObject.objectIsSnapped = false;
			isGrowing = false;
			
				
		}else{
			
			indexOfGrowth ++;
			sp.sprite = growingSprites[indexOfGrowth];
			growTimer = Time.time;
		}
		
	}
}
