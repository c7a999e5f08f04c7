/*
 * Turns an item into something the player can drag off the bar with a TouchScript PanGesture.
 * Awake saves the bar copy's position and scale. A pan start calls BeginMove, which sets the drag
 * scale and marks the item detached. A pan end calls ReturnToHome, which restores the scale and
 * snaps the item back onto objectInActionBar. ShowActionObject hides or shows the item, its
 * children and the bar copy together, and sends the item home first when hiding unless
 * shouldStayOnScreen is set.
 */
using UnityEngine;
using TouchScript.Gestures; 
//This is the simple touch script implementation, it currently will work without transforming to a new scene, it implements pan and release
public class ActionObject : MonoBehaviour {

	//==Filled in Inspector==//
	//This is the game object in the action bar you'll attach it to
	public GameObject objectInActionBar;
	//marks whether the action bar this object sits in is a scrolling one
	public bool isScrollingActionBar;
	//this just ensures the original position is saved for when the object returns
	public bool doesNeedRepositioning;
	//used for positioning gameobject positions if the center of the sprite isn't where it needs to end up
	public float offsetX;
	//set to true if the object can stay on screen when the action panel is not showing
	public bool shouldStayOnScreen;

	//==Currently Protected, Public for Easy Changing of Behavior for Child Classes==//
	//if the object is attached, ideally when it is pulled off the bar it has this set to false
	protected bool isAttached = true;
	//The original position of the ActionObject
	protected Vector3 originalPosition;
	//The original scale of the ActionObject
	protected Vector3 originalScale;
	//This scales the x size of the object back to its normal scale size
	public float xScale = 1f;
	//This scales the y size of the object back to its normal scale size
	public float yScale = 1f;
	//When you don't want an actionObject to be scaled set doScale to false
	public bool doScale = true;
   
    protected virtual void Awake() {
		//Sets up the original tranform of the original tranform of the actionObject
		//if the object an action object is on doesn't need to be moved to the actionBar
		//the values get lost, so they need to be stored
		if (doesNeedRepositioning) {
			// With doesNeedRepositioning set, the stored z is one unit lower than the bar copy's
			// z.
			originalPosition = new Vector3 (objectInActionBar.transform.position.x, objectInActionBar.transform.position.y, objectInActionBar.transform.position.z - 1);
		} else {
			originalPosition = objectInActionBar.transform.position;
		}
		// The bar copy's scale becomes the home scale for both objects in ReturnToHome.
		originalScale = objectInActionBar.transform.localScale; 
    }

	//when the Nav Object starts turn the renderers off
    protected virtual void Start() {
		// Both this object and objectInActionBar need a Renderer, or this throws at start.
		this.transform.GetComponent<Renderer>().enabled = false;
		objectInActionBar.GetComponent<Renderer> ().enabled = false;
		SpriteRenderer[] childRenderers = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer renderer in childRenderers){
			renderer.enabled = false;
		}

    }

	//when the gameObject is enabled, add a listener to the pan gesture
	//pan start is to pull the gameObject off the bar
	//pan completed is when you start to return home
    protected virtual void OnEnable()
    {
        // Needs a PanGesture on this object. Pairing += here with -= in OnDisable keeps the
        // handlers from piling up across enable cycles.
        GetComponent<PanGesture>().PanStarted += startHandler;
        GetComponent<PanGesture>().PanCompleted += releasedHandler;
    }

	//when the gameObject is disabled, remove the listener to the pan gesture
	//pan start is to pull the gameObject off the bar
	//pan completed is when you start to return home
    protected virtual void OnDisable()
    {
        GetComponent<PanGesture>().PanStarted -= startHandler;
        GetComponent<PanGesture>().PanCompleted -= releasedHandler;
    }
   
	//when the ActionObject is moved off the bar the PanGesture PanStarted is called 
	//BeginMove is called when you pull it off the bar
    protected virtual void startHandler(object sender, System.EventArgs e)
    {
        BeginMove();
    }

	//when the ActionObject is released the PanGesture PanCompleted is called
	//ReturnToHome is called when you move the action object onto the bar
    protected virtual void releasedHandler(object sender, System.EventArgs e)
    {
		ReturnToHome ();
       
    }
    public virtual void BeginMove()
    {
		// The drag size comes from xScale and yScale, with z fixed at 1.
		this.transform.localScale = new Vector3(xScale, yScale, 1);
		objectInActionBar.transform.localScale = originalScale; 
        isAttached = false; 
		this.GetComponent<Renderer> ().enabled = true; 
    }

	//return back to the action bar position
	public virtual void ReturnToHome()
	{
		this.transform.localScale = originalScale;
		objectInActionBar.transform.localScale = originalScale; 
		isAttached = true;
		this.GetComponent<Renderer> ().enabled = true; 
		// x and y follow the bar copy's current position, while z comes from the value saved in
		// Awake.
		this.transform.position = new Vector3 (objectInActionBar.transform.position.x, objectInActionBar.transform.position.y, originalPosition.z);
	}

	//returns true if the object is on the actionBar
	public bool IsObjectAttached(){
		return isAttached; 
	}

	//returns the object on the actionbar
	public GameObject GetActionBarObject(){
		return objectInActionBar; 
	}

	//turn the action panel on and off
	public virtual void ShowActionObject(bool flag){
		//set the position of the object context action object back to that of the originalPosition  
		//if the object is no longer stayOnScreen when the panel closes
		if (!flag && !shouldStayOnScreen) {
			// ReturnToHome turns the renderer on. The children call that follows runs afterwards
			// and turns it off again when hiding.
			ReturnToHome();
		}
		//shows the action Object
		ShowActionObjectChildren (flag);
		objectInActionBar.GetComponent<Renderer>().enabled = flag;
	}

	//show the children when the action panel is toggled
	public virtual void ShowActionObjectChildren(bool flag){
		//disable the collider when the background object is hidden 
		this.GetComponent<Collider>().enabled = flag;
		this.GetComponent<Renderer> ().enabled = flag; 
		// GetComponentsInChildren includes this object's own SpriteRenderer, so that renderer is
		// set here as well.
		SpriteRenderer[] childRenderers = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer renderer in childRenderers){
			renderer.enabled = flag;
		}
	}
}
