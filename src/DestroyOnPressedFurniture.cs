/*
 * On every frame in which the attached RaycastAfterRelease reports pressed, destroys the fridge's
 * object at the given index, clears that slot, and reparents this object under parentObject; this
 * repeats for as long as pressed stays true.
 */
using UnityEngine;

public class DestroyOnPressedFurniture : MonoBehaviour {

	public ColliderControllerFurniture fridge;
	RaycastAfterRelease pressHandler;
	public int index;
	public GameObject parentObject;
	Transform parentTransform;
	
	// Use this for initialization
	void Start () {
		pressHandler = gameObject.GetComponent<RaycastAfterRelease>();
		parentTransform = parentObject.transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(pressHandler.pressed)
		{
			DestroyObject(fridge.gameObjects[index]);
			fridge.gameObjects[index] = null;
			transform.parent = parentTransform;
		}
	}
}
