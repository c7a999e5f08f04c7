/*
 * Shows or hides the renderers of objectsToEnable, and skips any object without a Renderer. When
 * shouldShowOnAwake is set, a false flag is overridden and the renderers end up enabled, so hiding
 * only takes effect when it is unset.
 */
using UnityEngine;

public class ActionObjectOnCloseUp : MonoBehaviour {

	public bool shouldShowOnAwake;
	public GameObject [] objectsToEnable;

	protected virtual void Start(){
		ToggleActionObjects (shouldShowOnAwake);
	}
	//toggle the renderers of the objects based on if it's on close up or not
	public virtual void ToggleActionObjects(bool flag){
		for (int i = 0; i < objectsToEnable.Length; i++) {
			if (objectsToEnable[i].GetComponent<Renderer>()) {
				objectsToEnable[i].GetComponent<Renderer>().enabled  = flag;
			}        
		}
		if (shouldShowOnAwake && !flag) {
			for (int i = 0; i < objectsToEnable.Length; i++) {
				if (objectsToEnable[i].GetComponent<Renderer>()) {
					objectsToEnable[i].GetComponent<Renderer>().enabled = true;
				}        
			}
		}

	}
}
