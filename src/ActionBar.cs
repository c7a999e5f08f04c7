/*
 * Lays out draggable items on a background bar and shows or hides them as a group. Start records
 * the background's z, hides everything and runs resets. PlaceActionPanel then positions the items
 * with PlaceActionObjects and, only on the first call, shrinks them with ScaleActionBarObjects.
 * Items tied to a StationaryActionObject form groups: the leader's position and scale are copied
 * to the entries that follow it in actionObjects.
 */
using UnityEngine;

public class ActionBar : MonoBehaviour {

	//==Filled in Inspector==//
	//An array of the objects in the action bar the player can drag
	public ActionObject [] actionObjects;
	//An array of the objects in the action bar that need to be reset outside of ActionObjects
	public ResetObject [] resetObjects;
	//The action bar background
	public GameObject background;
	//How many items the action bar can show before needing to scroll
	public int numberToDisplay = 1;
	//How much the actionObjects should be offset from being in the center of the bar
	public float offsetActionObjects = 1f;

	//==Currently Public so Child Classes Can Access==//
	//the max Y position the action bar can hold objects
	protected float yMax;
	//the min Y position the action bar can hold objects
	protected float yMin;
	//the max X position the action bar can hold objects
	protected float xMax;
	//stores the original Z for once the background is enabled
	protected float originalZ;
	//stores the background gameobject's sprite renderer
	protected SpriteRenderer sp; 
	//keeps track if the action panel is setup
	public bool actionPanelSetup;
	//called at the beginning of the game
	protected virtual void Awake() {

	}
	//called when the Nav Objects start
	protected virtual void Start() {
		sp = background.GetComponent<Renderer>() as SpriteRenderer;
		originalZ = background.transform.position.z;
		// Hiding at start also returns each item home and runs every ResetObject, so the bar opens
		// from a known state.
		ShowActionObjects(false);	
		background.GetComponent<Renderer>().enabled = false;
	}

	//returns the size based on the sprite renderer's attached sprite
	protected Vector3 sizeOfGameObjectSprite(GameObject obj){
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer> ();
		Sprite s = sr.sprite; 
		// Sprite bounds are in the sprite's own units and ignore the transform's scale. Converting
		// to Vector2 drops z, so the returned z is 0.
		Vector2 size = s.bounds.size;
		return size; 
	}

	//places the action objects to where they should be on the background
	public virtual void PlaceActionPanel(){
		PlaceActionObjects ();
		background.transform.position = new Vector3 (background.transform.position.x, background.transform.position.y, originalZ);
		if (!actionPanelSetup) {
			actionPanelSetup = true;
			ScaleActionBarObjects ();
		}
	}
	//places the actionObjects on the action bar, needs to be able to account for variable sizes of the gameobjects
	public virtual void PlaceActionObjects(){
		int actionObjectsCounter = 0;
		Vector3 size = sizeOfGameObjectSprite(background);
		// yMax and yMin are the background's top and bottom. xMax is its centre minus its full
		// width. Example: a background at x = 5 with a width of 2 gives xMax = 3.
		yMax = background.transform.position.y + (size.y/2);
		yMin = background.transform.position.y - (size.y/2);
		xMax = background.transform.position.x - size.x; 
		float theYPositionOfThePreviousIcon = yMax; 


		//we can vary the number of objects we display, but for right now it is at 1
		//so we go to that number, finding the spots and placed them
		do{
			// Only items still on the bar are moved; an item being dragged keeps its place.
			if(actionObjects[actionObjectsCounter].IsObjectAttached()){
				//find the size of the objects in the action bar
				Vector3 actionObjectSize = sizeOfGameObjectSprite(actionObjects[actionObjectsCounter].gameObject); 

				//find out where the action objects need to go by incrementing by 1, and divide by 2 to keep it all centered
				//currently defaulted to have one object take up all of the bar
				actionObjects[actionObjectsCounter].transform.position = new Vector3(xMax + actionObjectSize.x/2 - actionObjects[actionObjectsCounter].offsetX,theYPositionOfThePreviousIcon - offsetActionObjects, actionObjects[actionObjectsCounter].transform.position.z);	
				actionObjects[actionObjectsCounter].GetActionBarObject().transform.position = actionObjects[actionObjectsCounter].transform.position; 
			}

			int howManyObjectsDoesThisInteractWith = 1; 
			StationaryActionObject sao = actionObjects[actionObjectsCounter].GetActionBarObject().GetComponent<StationaryActionObject>();
			if(sao !=null){
				// The group's followers must come right after the leader in actionObjects. With a
				// leader at index 2 and 3 attached, indexes 3 and 4 take its position and the
				// counter jumps to 5.
				howManyObjectsDoesThisInteractWith = sao.numberOfObjectsAttached;
				//subtract one because we already know where the first object will go
				for(int i = 1; i<howManyObjectsDoesThisInteractWith; i++){				
					actionObjects[actionObjectsCounter + i].transform.position = actionObjects[actionObjectsCounter].transform.position;
				}
			}
			//set the height of the previous icon to the current action object
			theYPositionOfThePreviousIcon = actionObjects[actionObjectsCounter].GetActionBarObject().transform.position.y;

			actionObjectsCounter += howManyObjectsDoesThisInteractWith;
		}while(actionObjectsCounter<actionObjects.Length); 

	}
	//scales the action objects so that they are all on the action bar
	private void ScaleActionBarObjects(){
		//scale the action objects so they will fit on the action panel
		for(int i = 0; i<actionObjects.Length; i++){
			//if you do not want something to be scaled, doScale is how you do it
			if(actionObjects[i].doScale){
				ScaleActionObject(actionObjects[i]);
			}
			//after scaling make the action bar objects the same size
			actionObjects[i].GetActionBarObject().transform.localScale = actionObjects[i].transform.localScale; 
			//for stationary action objects
			StationaryActionObject sao = actionObjects[i].GetActionBarObject().GetComponent<StationaryActionObject>();
			if(sao !=null){
				for(int j = 1; j<sao.numberOfObjectsAttached; j++){				
					actionObjects[i + j].transform.localScale = actionObjects[i].transform.localScale; 
				}
			}
		}
	}
	//scales an action object
	private void ScaleActionObject(ActionObject action){
		//this loop scales the actionObject down so it will fit in the bar
		//it stops at a minimum scale of 0.25, the boolean check prevents going lower
		bool doesItFit = true;
		// Each pass cuts x and y scale by 10%. The position never changes inside the loop, so an
		// item that starts right of the background centre shrinks until the clamp. From 1, the
		// fourteenth pass reaches about 0.229 and is set to 0.25.
		while(action.transform.position.x > background.transform.position.x && doesItFit){
			action.transform.localScale = new Vector3(action.transform.localScale.x * 0.9f, action.transform.localScale.y *0.9f, action.transform.localScale.z);
			if(action.transform.localScale.x <= 0.25f){
				action.transform.localScale = new Vector3(0.25f,0.25f, action.transform.localScale.z );
				doesItFit = false; 
			}
		}
	}
	//allows the background to not be draggable when it needs to not be dragged
	public virtual void EnableActionPanel(bool flag){
		for(int i = 0; i<actionObjects.Length; i++){
			// Only the items' colliders are switched; the background collider is left as it is.
			actionObjects[i].GetComponent<Collider> ().enabled = flag;
		}
	}

	//show the action panel if the flag is true
	public virtual void ShowActionObjects(bool flag){
		if (actionObjects.Length > 0) {
			for(int i = 0; i<actionObjects.Length; i++){
				actionObjects[i].ShowActionObject(flag);
			}
		}
		if (!flag) {
			// Hiding also runs every ResetObject; showing does not.
			if (resetObjects.Length > 0) {
				for(int i = 0; i<resetObjects.Length; i++){
					resetObjects[i].Reset();
				}
			}
		}
		background.GetComponent<Renderer> ().enabled = flag;
	}
}
