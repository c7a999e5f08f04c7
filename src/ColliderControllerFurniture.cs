/*
 * Tracks items placed in furniture with a door. When a tagged object enters while the door
 * rotation's y is within 0.1 of zero, it moves under doorTurnOff. Hidden copies of its sprite
 * children are placed on the floor inside the door object and recorded in the manager's
 * gameObjects array. Once switchObjects is set and the door is shut, the manager flips the boxes,
 * recorded renderers and doorTurnOff together. Non-manager instances share the manager's counter
 * and array through managerController.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ColliderControllerFurniture : ColliderControllerTag {

	public GameObject doorObject;
	
	public GameObject doorTurnOff;
	
	public BoxCollider[] box;
	
	public GameObject[]gameObjects;
	
	public ColliderControllerFurniture managerController;
	
	public bool manager;
	private int index;
	
	public BoxCollider floor;
	public GameObject parentGameObject;
	
	private DoorAction door;
	
	public int currentSize = 0;
	
	public bool switchObjects = true;
	// Use this for initialization
	void Awake(){
		door=doorObject.GetComponent<DoorAction>();
		switchObjects = false;
		index = 0;
		// Slots are assigned from currentSize, so at most 100 entries fit, counting the manager's
		// door children.
		gameObjects = new GameObject[100];//hardcode max # of items that could be on fridge
		currentSize = 0;
		for (int i = 0; i < box.Length; i++) {
			box[i].enabled = false;
		}
		doorTurnOff.SetActive(false);
		if(manager){
			// GetComponentsInChildren includes doorObject's own Transform, so the door itself
			// takes slot 0.
			Transform[] allChildren = doorObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in allChildren) {
				gameObjects[index] = child.gameObject;
				index++;
				currentSize++;
			}
		}
	}
	

	// Update is called once per frame
	void Update () {
		
		// Clearing switchObjects before flipping makes each request flip once instead of every
		// frame.
		if(manager && switchObjects && !door.isOpen){
			if(Mathf.Abs(doorObject.transform.rotation.y) <= 0.1){
			
				switchObjects = false;
				
				  for (int i = 0; i < box.Length; i++) {
				    box[i].enabled = !box[i].enabled;
				  }

				// Null slots and objects without a SpriteRenderer are skipped.
				for(int i = 0; i < currentSize; i++){
					if(gameObjects[i] && gameObjects[i].GetComponent<SpriteRenderer>()){
						gameObjects[i].GetComponent<Renderer>().enabled = !gameObjects[i].GetComponent<Renderer>().enabled;
					}
				}
				doorTurnOff.SetActive(!doorTurnOff.activeSelf);
			}
		}
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		Quaternion rot = doorObject.transform.rotation;
		if(Mathf.Abs(rot.y)<=0.1){
			// Colliders on objects without a BoxCollider are ignored.
			if(other.GetComponent<BoxCollider>()==null){
				return;
			}
			if(other.tag.Equals(this.tagName)){
				base.OnTriggerEnter(other);
				
				if(!this.manager){
					// Example: with the manager's currentSize at 3, a non-manager takes index 3
					// and the count becomes 4, so both pieces fill one array.
					this.index=managerController.currentSize++;
				}else{
					this.index=currentSize++;
				}
				
	      Debug.Log(currentSize);
	      
				// The helper records the slot and the item parent's previous parent before the
				// item parent moves under doorTurnOff.
				DestroyOnPressedFurniture destroy = other.gameObject.transform.parent.gameObject.AddComponent<DestroyOnPressedFurniture>();
				destroy.index = index;
				destroy.parentObject = other.gameObject.transform.parent.parent.gameObject;
				other.gameObject.transform.parent.parent = doorTurnOff.transform;
				
				Transform[] allChildren = other.GetComponentsInChildren<Transform>();
				
				foreach (Transform child in allChildren) {
					SpriteRenderer closedGrass = child.GetComponentInChildren<SpriteRenderer>();
					if(closedGrass && !child.GetComponent<BoxCollider>()){
						// The clone's y is the floor collider's top plus half the sprite height,
						// so it rests on the floor: floor at y 0, size.y 2 and sprite height 3
						// give 1 + 1.5 = 2.5.
						GameObject clone = Instantiate(child.gameObject, new Vector3(child.position.x, this.floor.transform.position.y + this.floor.size.y/2 + ((closedGrass.bounds.max.y - closedGrass.bounds.min.y)/2), 0), Quaternion.identity);
						clone.gameObject.transform.parent = door.transform;
						if(!manager){
							// Every qualifying child writes to the same slot, so the last clone is
							// the one recorded.
							managerController.gameObjects[destroy.index] = clone;
		          destroy.fridge = managerController;
						}else{
              gameObjects[destroy.index] = clone;
              destroy.fridge = this;
            }
	          // Clones start hidden and appear when the manager's Update flips their renderers.
	          clone.GetComponent<Renderer>().enabled = false;
	          clone.transform.localPosition = new Vector3(clone.transform.localPosition.x,clone.transform.localPosition.y,0);
					}
				}
			}
		}
	}
}
