/*
 * On pan completion, finds which of several targets this object's collider overlaps. It then runs
 * the interaction hook, or keeps the object visible when there is no match or the target is not
 * ready.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;

public class PressToInteractionObject : MonoBehaviour {

	public GameObject[] objectsToInteractWith;
	public int overlapping = -1;

	void OnEnable(){
		GetComponent<SimplePanGesture>().PanStarted += pressedHandler;
		GetComponent<SimplePanGesture>().PanCompleted += releasedHandler;
	}
	
	void OnDisable(){
		GetComponent<SimplePanGesture>().PanStarted -= pressedHandler;
		GetComponent<SimplePanGesture>().PanCompleted -= releasedHandler;
	}
	
	void pressedHandler(object sender, System.EventArgs e){
		GetComponent<Renderer>().enabled = true;
	}
	
	/// <summary>
	/// -1 means no overlap. Each hit overwrites the last, so the highest index wins: overlapping
	/// targets 0 and 2 give 2.
	/// </summary>
	void releasedHandler(object sender, System.EventArgs e){
		overlapping = -1;
		for(int i = 0; i < objectsToInteractWith.Length; i++){
			bool overlap = this.gameObject.GetComponent<Collider>().bounds.Intersects(objectsToInteractWith[i].GetComponent<Collider>().bounds);
			if(overlap){
				overlapping = i;
				Debug.Log("IT WORKS!!!!!! :D ");
			}
		}
	
		if(overlapping>=0 && IsObjectReady()){
			ObjectInteraction();
		}
		else{
			GetComponent<Renderer>().enabled = true;
		}
	}
	
	protected virtual bool IsObjectReady(){
		return true;
	}
	protected virtual void ObjectInteraction(){
		GetComponent<Renderer>().enabled = false;
	}
	/// <summary>
	/// Not called here; subclasses use it to clear the match and show the object again.
	/// </summary>
	protected virtual void ResetPan(){
		GetComponent<Renderer>().enabled = true;
		overlapping = -1;
	}

}
