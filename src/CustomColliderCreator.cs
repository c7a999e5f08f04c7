/*
 * Builds a stair-like stack of collider clones under this object at Awake. A temporary BoxCollider
 * is added just to read the width and height Unity gives it, then it is destroyed. customBox is
 * cloned once per step, each clone parented here with a box of that width, colliderHeight and
 * colliderDepth, and each step is raised by colliderSpacing and pushed back by
 * spacingBetweenStairs.
 */
using UnityEngine;

public class CustomColliderCreator : MonoBehaviour {
	public float numberOfColliders;
	public float colliderHeight;
	public GameObject customBox;
	public float spacingBetweenStairs;
	public float colliderDepth;
	public float colliderOffset;
	public float colliderSpacing;
	public string tagInteraction;
	
	private GameObject clone;
	private GameObject cloneLayer;
	
	private float width, height;
	
	private BoxCollider bc;
	
	private void Awake() {
		bc = gameObject.AddComponent<BoxCollider>();
		bc.isTrigger = true;
		
		width = bc.size.x;
		height = bc.size.y;
		DestroyObject(bc);
		
		var t = transform;
		createColliders(t);
	}
	
	private void createColliders(Transform pT) {
		var y = pT.position.y;
		y += colliderOffset;
	
		var z = pT.position.z;

		// The count is a float, so a fractional value rounds up: 2.5 gives 3 clones (i = 0, 1, 2).
		for (int i = 0; i < numberOfColliders; i++) {
			clone = Instantiate(customBox, new Vector3(pT.position.x,y,z), Quaternion.identity);
			clone.transform.parent = gameObject.transform;
			clone.GetComponent<BoxCollider>().size = new Vector3(width,colliderHeight,colliderDepth);
			// Scale is reset after parenting so each clone's box size is not distorted by this
			// object's scale.
			clone.transform.localScale = new Vector3(1,1,1);
			
			y += colliderSpacing;
			z += spacingBetweenStairs;
		}
	}
}
