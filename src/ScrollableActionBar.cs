/*
 * A vertical action bar that recycles its objects and scrolls with pan gestures. Each object sits
 * in one of two lists: visibleObjects, ordered bottom to top, or hiddenObjects, whose last entry
 * is next to appear at the top and whose first is next to appear at the bottom. Swiping shifts the
 * visible objects by a delta and moves any that leave yMin..yMax into hidden. It then fills gaps
 * from hidden on the side the previous velocity points to. After a pan ends, Update keeps calling
 * Swiping with a decaying velocity. Objects near either edge slide sideways by up to
 * offscreenXMoveBy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollableActionBar : ActionBar
{
	
	/// <summary>
	/// Largest vertical step taken from one pan event; ClampDelta limits delta.y to ±0.75 by
	/// default.
	/// </summary>
	public float maxChange = 0.75f;

	public ActionObjectUnmovable[] unmovableObjects;
	
	
	/// <summary>
	/// Band inside each edge of yMin..yMax where objects slide sideways, reaching the full
	/// offscreenXMoveBy at the edge.
	/// </summary>
	public float heightBuffer = 3.0f;
	public float offscreenXMoveBy = 3.0f;

	
	
	public float originalX;
	
	// Recyclable object lists.
	List<ActionObject> visibleObjects;
	List<ActionObject> hiddenObjects;
	

	bool isPanning = false;
	float velocity;
	/// <summary>
	/// Update multiplies velocity by 1 - 0.85 × deltaTime each frame, about 0.986 at 60 fps.
	/// </summary>
	float velocityDecay = 0.85f;
	
	protected override void Awake()
	{
		visibleObjects = new List<ActionObject>();
		hiddenObjects = new List<ActionObject>();
		
		base.Awake();
	}
	
	protected override void Start()
	{
		
		
		// The collider stays off until ShowActionObjects(true), so the bar ignores pans while it
		// is hidden.
		base.GetComponent<Collider>().enabled = false;
		
		
		// Every action object starts in hiddenObjects, and objects with the same name are added
		// only once.
		foreach (ActionObject e in actionObjects)
		{
			GameObject action = e.GetActionBarObject();
			bool shouldAddToList=true;
			foreach(ActionObject f in hiddenObjects)
			{
				if (e.name==f.name)
				{
					shouldAddToList=false;
				}
			}
			
			if (shouldAddToList)
			{
				hiddenObjects.Add (e);
			}
		}
		
		ShowActionObjects(false);
	}	
	public override void PlaceActionObjects()
	{
		originalX=transform.position.x;
		
		Vector3 panelSize = sizeOfGameObjectSprite(background);
		
		yMax = background.transform.position.y + panelSize.y/2;
		yMin = background.transform.position.y - panelSize.y/2;

		// A negative velocity makes the Swiping(0) call below fill the bar from hidden, starting
		// at yMin and working up to yMax.
		velocity=-1;
		Swiping(0);
	}
	public override void PlaceActionPanel()
	{
		PlaceActionObjects();
		background.transform.position = new Vector3(background.transform.position.x,
		                                            background.transform.position.y,
		                                            originalZ);
	}
	
	protected virtual void OnEnable()
	{
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanStarted += panStarted;
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().Panned +=panHandler;
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted += panEnded;
		
		isPanning = false;
		velocity = 0;
	}
	
	protected virtual void OnDisable()
	{
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanStarted -= panStarted;
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().Panned -=panHandler;
		GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted -= panEnded;
	}

	
	
	protected void panStarted(object sender, System.EventArgs e)
	{

		isPanning = true;

	}
	
	
	
	protected void panEnded (object sender, System.EventArgs e)
	{
		isPanning= false;
	}
	
	
	
	protected void panHandler(object sender, System.EventArgs e)
	{
			Vector3 gestureDelta=GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().LocalDeltaPosition;
			gestureDelta=ClampDelta(gestureDelta);
			Swiping(gestureDelta.y);
	}


	void setPosition(ActionObject action, Vector3 pos)
	{
		//The GameObject is accessed via the Action Objects property, then we set the position.
		GameObject actionObj = action.GetActionBarObject();
		
		// offsetX is subtracted so each object keeps its own horizontal offset at any scroll x.
		actionObj.transform.position = new Vector3(pos.x - action.offsetX,pos.y, pos.z);
		// The draggable object follows its bar copy only while it is attached.
		if (action.IsObjectAttached())
		{
			action.transform.position=actionObj.transform.position;

		}
		
		// If StationaryObject need to set any attachments' positions
		PlaceMultipleActionObjects(action, actionObj);

	}
	
	
	/// <summary>
	/// Walks actionObjects from the start while names match action's name and stops at the first
	/// mismatch. For a match whose bar object has a StationaryActionObject with n attached, entries
	/// i+1 to i+n-1 that are attached take action's position.
	/// </summary>
	void PlaceMultipleActionObjects (ActionObject action, GameObject actionBarObj)
	{

		bool shouldContinue = true;
		
		for (int i=0; i<actionObjects.Length && shouldContinue; i++)
		{
			if (actionObjects[i].name == action.name)
			{
				// If this is a StationaryObject, then there are other objects to move around
				StationaryActionObject objInBar = actionBarObj.GetComponent<StationaryActionObject>();
				
				if (objInBar != null)
				{
					StationaryActionObject sao = objInBar;
					for (int j=1; j<sao.GetNumberOfObjectsAttached(); j++)
					{
						if (actionObjects[i+j].IsObjectAttached())
						{
							actionObjects[i+j].transform.position=action.transform.position;
						}
						

					}
				}
				
			}
			else
			{
				shouldContinue = false;
			}
		}
		
	}
	
	// Recyclable functions
	void enqueueTop(ActionObject obj, List<ActionObject> list)
	{
		list.Add(obj);
	}
	
	void enqueueBottom(ActionObject obj, List<ActionObject> list)
	{
		list.Insert(0, obj);
	}
	
	/// <summary>
	/// Every caller passes hiddenObjects, so the count check guards the list that is actually read.
	/// </summary>
	ActionObject dequeueTop(List<ActionObject> list)
	{
		if (hiddenObjects.Count>0)
		{
			int lastIndex = list.Count-1;
			ActionObject obj = list[lastIndex];
			list.RemoveAt(lastIndex);
			return obj;
		}
		return null;
	}
	
	ActionObject dequeueBottom(List<ActionObject> list)
	{
		if (hiddenObjects.Count>0)
		{
			int firstIndex = 0;
			ActionObject obj = list[firstIndex];
			list.RemoveAt(firstIndex);
			return obj;
		}
		return null;
	}
	
	ActionObject top(List<ActionObject> list)
	{
		if (hiddenObjects.Count>0)
		{
			int lastIndex = list.Count-1;
			ActionObject obj = list[lastIndex];
			return obj;
		}
		return null;
	}
	
	ActionObject bottom(List<ActionObject> list)
	{
		if (hiddenObjects.Count>0)
		{
			int firstIndex = 0;
			ActionObject obj = list[firstIndex];
			return obj;
			
		}
		return null;
	}

	// Visible object on screen at the far up and down
	float topMostVisibleY()
	{
		if (visibleObjects.Count > 0)
		{
			ActionObject action = visibleObjects[visibleObjects.Count-1];
			// Top edge of the highest visible object. With nothing visible it returns yMin, so
			// filling from the top starts at the bar's lower edge.
			return action.transform.position.y + sizeOfGameObjectSprite(action.gameObject).y/2;
		}
		return yMin;
	}
	
	float bottomMostVisibleY()
	{
		if (visibleObjects.Count > 0)
		{
			ActionObject action = visibleObjects[0];
			return action.transform.position.y - sizeOfGameObjectSprite(action.gameObject).y/2;
		}
		return yMax;
		
	}
	
	void Swiping (float deltaY)
	{
		// Copy the list to a fixed array, enumarating a List while adding and removing doesn't work
		ActionObject[] currentlyVisibleObjectsInList = new ActionObject[visibleObjects.Count];
		visibleObjects.CopyTo(currentlyVisibleObjectsInList);
		
		// Check out of bound objects and adjust
		foreach (ActionObject action in currentlyVisibleObjectsInList)
		{
			GameObject obj = action.GetActionBarObject();
			float newPosition = obj.transform.position.y+deltaY;
			
			// GameObject moved up and OutOfBounds above yMax
			if (newPosition > yMax)
			{
				// An object leaving past yMax becomes the last hidden entry, the first to come
				// back at the top.
				enqueueTop(action, hiddenObjects);
				visibleObjects.Remove(action);
			}
			// GameObject moved down and OutOfBounds below yMin
			else if (newPosition  < yMin)
			{
				// An object leaving below yMin goes to index 0, the first to come back at the
				// bottom.
				enqueueBottom(action, hiddenObjects);
				visibleObjects.Remove(action);
			}
			//GameObject is still in bounds 
			else 
			{
				SetNewPosition(action, newPosition);
			}
		}
		
		
		bool shouldContinue;
		
		//Check if we need to push an object on top
		do
		{
			shouldContinue=false;
			float topMostVisible = topMostVisibleY();
			ActionObject topHidden = top(hiddenObjects);
			if (topHidden)
			{
				if (velocity < 0)
				{
					// Despite its name this is a y value: top edge plus spacing plus half the new
					// object's height, e.g. 2 + 0.5 + 0.5 = 3.
					float objX = topMostVisible + offsetActionObjects + sizeOfGameObjectSprite(topHidden.gameObject).y/2;
					if (objX < yMax)
					{
						// New entries start at the full sideways offset; SetNewPosition moves them
						// inward on later passes.
						setPosition(topHidden, new Vector3(originalX+offscreenXMoveBy, objX, topHidden.transform.position.z));
						enqueueTop(topHidden, visibleObjects);
						dequeueTop(hiddenObjects);
						shouldContinue=true;
					}
				}
			}
		}while (shouldContinue);
		//Check if we need to push an object below
		do
		{
			shouldContinue=false;
			float bottomMostVisible = bottomMostVisibleY();
			
			ActionObject bottomHidden = bottom(hiddenObjects);
			if (bottomHidden)
			{
				if (velocity > 0)
				{
					
					float objX = bottomMostVisible-offsetActionObjects-sizeOfGameObjectSprite(bottomHidden.gameObject).y/2;
					if (objX > yMin)
					{
						setPosition(bottomHidden, new Vector3(originalX+offscreenXMoveBy, objX, bottomHidden.transform.position.z));
						enqueueBottom(bottomHidden, visibleObjects);
						dequeueBottom(hiddenObjects);
						shouldContinue=true;
					}
				}
			}
		}while (shouldContinue);
		
		// The delta of this call decides which end the next call fills and seeds the glide that
		// Update applies.
		velocity = deltaY;
		
		
	}

	void Update()
	{
		//Only move the actionBar while it is shown and not being panned
		if (background.GetComponent<Renderer>().enabled && !isPanning)
		{
			// Once the size of velocity drops below 0.01 the glide stops, and velocity keeps that
			// last small value.
			if (velocity > 0.01f || velocity < -0.01f)
			{
				
				velocity *= 1f-velocityDecay*Time.deltaTime;
				Swiping(velocity);
			}
		}
	}
	
	void SetNewPosition (ActionObject action, float y)
	{
		float x = originalX;
		if (y > yMax-heightBuffer)
		{
			// Example: with yMax 10, buffer 3 and y 9, 1 - 1/3 = 0.667, so x moves 2 of the 3
			// units.
			float percentInBuffer = 1-(yMax-y)/heightBuffer;
			x += offscreenXMoveBy*percentInBuffer;
		}
		else if (y < yMin+heightBuffer)
		{
			float percentInBuffer = 1-(y-yMin)/heightBuffer;
			x += offscreenXMoveBy*percentInBuffer;
		}
		setPosition(action, new Vector3(x, y, action.transform.position.z));
	}
	
	Vector3 ClampDelta (Vector3 delta)
	{
		// Only y is clamped; x and z pass through unchanged.
		Vector3 newDelta = new Vector3(delta.x, 
		                               Mathf.Clamp(delta.y, -maxChange, maxChange),
		                               delta.z);	
		return newDelta;
	}



	public override void ShowActionObjects(bool flag)
	{
		// Refreshes the base x, so later placements follow where the bar sits now.
		originalX=transform.position.x;

		base.ShowActionObjects(flag);
		
		//If we show it, re-add the colider so it can receive a gesture
		GetComponent<Collider>().enabled=flag;


		// Unmovable objects are not recycled: their colliders and renderers, and their bar copies'
		// renderers, follow the flag directly.
		if (unmovableObjects.Length>0)
		{
			for (int i=0; i<unmovableObjects.Length; i++)
			{
				unmovableObjects[i].GetComponent<Collider>().enabled = flag;
				unmovableObjects[i].GetComponent<Renderer>().enabled = flag;

				GameObject action = unmovableObjects[i].GetActionBarObject();
				
				action.GetComponent<Renderer>().enabled=flag;
				
			}
			
		}

		
		// Each hidden object is moved to the full sideways offset from the current x, with its y
		// and z unchanged.
		if (hiddenObjects!=null)
		{
			foreach (ActionObject a in hiddenObjects)
			{
				setPosition(a, new Vector3(originalX+offscreenXMoveBy,a.transform.position.y,a.transform.position.z));
			}
		}
	}

}
