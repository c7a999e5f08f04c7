/*
 * Lets the player draw a rope with the mouse. A press within 2 world units of the starting point
 * spawns a first segment, and dragging spawns batches of hinged prefab segments toward the cursor.
 * Segments are parented here, kept in prefabs and given kinematic, gravity-free rigidbodies, so
 * only this script moves them. index counts moving drag frames and ends drawing past ropeAmount.
 * When not drawing, segments above collisionLayer sink each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeLegacy : MonoBehaviour {

	public GameObject prefab;

	public string sortingLayerName;
	public int orderNumber = 0;

	public float startingPointX;
	public float startingPointY;

	public Transform collisionLayer;

	public int ropeAmount;

	[HideInInspector]
	public bool startTP = false;

	Vector3 mousePos;
	Vector3 originalMousePosition;

	bool draw;

	[HideInInspector]
	public int index;

	GameObject prefabObject;
	GameObject previousPrefab;

	public List <GameObject> prefabs;

	HingeJoint hinge;
	Rigidbody rigid;

	BoxCollider box;

	Quaternion rotation;

	Vector3 direction;

	float angle;

	float width;

	void Start(){

		draw = false;
		prefabs = new List<GameObject> ();
		index = 0;
		// Allows the first press; cleared once index reaches ropeAmount so no new rope can begin.
		startTP = true;
	}


	void Update(){

		//only allows to start drawing at a certain point

		if (startTP && Input.GetMouseButtonDown(0)){
		//check to see if mouse pos is on the sprite
		
			mousePos = Input.mousePosition;
			Vector3 mouseClickPos = Camera.main.ScreenToWorldPoint(mousePos);

			// The press must fall in a square reaching 2 units on each side of the starting point.
			if (Mathf.Abs(mouseClickPos.x - startingPointX) <= 2.0f &&  Mathf.Abs(mouseClickPos.y - startingPointY) <= 2.0f 
			    && Mathf.Abs(mouseClickPos.x - startingPointX) >= 0.0f &&  Mathf.Abs(mouseClickPos.y - startingPointY) >= 0.0f ) {

				prefabObject = CreateInitialPrefab ();

				// Overrides the sortingOrder of 10 set in CreateInitialPrefab whenever
				// sortingLayerName is not null.
				SetOrderInLayer (prefabObject);

				draw = true;
				originalMousePosition = Input.mousePosition;


				if(GetComponent<AudioSource>()){
					GetComponent<AudioSource>().Play();
				}


			}
		}

		// Drawing continues while index is at most ropeAmount and the button was not released this
		// frame.
		if (draw && index <= ropeAmount && !Input.GetMouseButtonUp (0)) {
		
			mousePos = Input.mousePosition;
		
			// Only frames where the cursor moved count toward index.
			if (Input.mousePosition != originalMousePosition) {
				index ++;
			
				Vector3 dragPos = Camera.main.ScreenToWorldPoint (mousePos);

				previousPrefab = prefabObject;
				Vector3 previousPrefabPos = previousPrefab.transform.position;

				//Take the direction of the pos of the last point 

				direction = dragPos - previousPrefabPos;
				direction.Normalize ();

				// Distance on x and y only, from the last segment to the cursor.
				float dist = Mathf.Sqrt (Mathf.Pow ((dragPos.x - previousPrefabPos.x), 2.0f) + Mathf.Pow (dragPos.y - previousPrefabPos.y, 2.0f));

	
				// Whole segment widths fitting in the gap, e.g. dist 2.5 and width 0.5 give 5;
				// under 4 spawns nothing, and the gap keeps growing from the last segment until a
				// batch fits.
				int howManytest = (int) (dist / previousPrefab.GetComponent<Renderer>().bounds.size.x);
	

				width =  previousPrefab.GetComponent<SpriteRenderer> ().bounds.size.x;
			

				// determine how many segments to spawn from first to last

				float maxCount = howManytest;
	

				if (howManytest >= 4 ){
				
					while (howManytest > 0){
					
						// Each segment sits one width further along the drag direction, at z -1.
						Vector3 newPos = new Vector3 (previousPrefabPos.x + (direction.x * width),  previousPrefabPos.y + (direction.y * width), -1f);

						CalculateAngle ();

						rotation = Quaternion.AngleAxis(angle , Vector3.forward);

						// This equals howManytest, at least 1 here, and Quaternion.Slerp clamps t
						// to 1, so each segment gets the full target rotation.
						float interp = ( maxCount - (maxCount - howManytest) ) ;

						Quaternion lerpRotation = Quaternion.Slerp
							(previousPrefab .transform.rotation, 
							 rotation , interp);

						prefabObject = CreateANewPrefab (newPos, lerpRotation);
						SetOrderInLayer (prefabObject);

						// Only the first segment of a batch, on frames where index is a multiple
						// of 5 above 5 (e.g. 10), gets a collider widened by 1 and 0.1 deep.
						if (howManytest >= maxCount && index > 5 && index % 5 == 0) {
							//Add a collider to the larger parts. 
							box = prefabObject.AddComponent<BoxCollider> ();
							box.size = new Vector3 (box.size.x + 1f, box.size.y, .1f);

						}

						// CreateANewPrefab reads previousPrefab to hinge the next segment, so this
						// must be updated before the next iteration.
						previousPrefab = prefabObject;
						previousPrefabPos = newPos;
					   
						howManytest -- ;
					}
				}
			
			}
			// Updated every drawing frame so the next frame compares against the current cursor.
			originalMousePosition = Input.mousePosition;
		}

		else if (draw && Input.GetMouseButtonUp(0)){
			draw = false;

			// previousPrefab stays null if no drag frame ran, and the return also skips this
			// frame's sinking.
			if(!previousPrefab){
				return;
			}
			//Add a collider to the last box

			box = previousPrefab.AddComponent<BoxCollider>();
			box.size = new Vector3(box.size.x , box.size.y , .1f);

		} else if (index >= ropeAmount) {
			startTP = false;
			draw = false;
		}

		// Runs every frame while not drawing, so segments sink until they pass collisionLayer.
		if (prefabs.Count > 0 && !draw) {

			//Turn off the audiosource
			if(GetComponent<AudioSource>()){
				GetComponent<AudioSource>().Stop();
			}
			
			for (int i = 0; i < prefabs.Count; i++) {
				// Each segment above collisionLayer drops 0.2 per frame and can end up to 0.2
				// below it.
				if (prefabs[i].transform.position.y > collisionLayer.position.y) {
					prefabs [i].transform.position = new Vector3 (prefabs [i].transform.position.x, 
					                                              prefabs [i].transform.position.y - .2f, 
					                                              prefabs [i].transform.position.z);
				}
			}


		}


	}

	void SetOrderInLayer(GameObject ropeSegment){

		if(sortingLayerName != null && ropeSegment.GetComponent<Renderer>() != null){
			ropeSegment.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			ropeSegment.GetComponent<Renderer>().sortingOrder = orderNumber;
		}
	}

	GameObject CreateInitialPrefab(){


		// The first segment sits on the starting point at z -1 with no rotation; unlike later
		// segments it always gets a BoxCollider.
		GameObject prefabObject = Instantiate(prefab, new Vector3(startingPointX,startingPointY, -1) , Quaternion.identity);

		prefabs.Add (prefabObject);
		prefabObject.transform.parent = transform;


		prefabObject.GetComponent<Renderer> ().sortingOrder = 10;
		box = prefabObject.AddComponent<BoxCollider> ();


		hinge = prefabObject.AddComponent<HingeJoint> ();
	
		// The segment must carry a Rigidbody for these settings to apply.
		rigid = prefabObject.GetComponent<Rigidbody> ();
		rigid.useGravity = false;
		rigid.isKinematic = true;

		rigid.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

		return prefabObject;

	}

	void CalculateAngle(){
		// Drag angle in degrees, turned by 270 when pointing up past 0.04, else by 90; e.g. (1,0)
		// gives 90 and (0,1) gives 360.
		angle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;

		
		if (direction.y > 0.04f){
			angle += 270f;
		
		} else {
			angle += 90f;

			
		}
	}

	GameObject CreateANewPrefab(Vector3 newPos, Quaternion rotationAmount){

		GameObject prefabObject = Instantiate (prefab, newPos , 
		                                       rotationAmount); 

		prefabs.Add (prefabObject);
		prefabObject.transform.parent = transform;


		prefabObject.GetComponent<Renderer>().sortingOrder = 10;

		hinge = prefabObject.AddComponent<HingeJoint>();
		// Hinges to the segment the caller last stored in previousPrefab.
		hinge.connectedBody = previousPrefab.GetComponent<Rigidbody>();

	
		rigid = prefabObject.GetComponent<Rigidbody> ();
		rigid.useGravity = false;
		rigid.isKinematic = true;

		rigid.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		return prefabObject;
	
	}

}
