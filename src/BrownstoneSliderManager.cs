/*
 * Each frame, counts how many of two reveal sliders are open and reports a state name to
 * BrareNexController. One open sends roomStateName, both open sends utilityStateName, and none
 * sends defaultStateName. The name is sent every frame, whether or not the count changed.
 */
using UnityEngine;

public class BrownstoneSliderManager : MonoBehaviour {

	public GameObject sliderHolder;
	RevealSliderElement roomSlider;
	RevealSliderElement utilitySlider;
	public string defaultStateName = string.Empty;
	public string roomStateName = string.Empty;
	public string utilityStateName = string.Empty;

	void LateUpdate(){
		// The search repeats every LateUpdate until a "RevealBackground" slider is found. A name
		// containing "Clipping" becomes the room slider. Both sliders stop reporting their own
		// events.
		if (utilitySlider == null){

			RevealSliderElement[] sliders = sliderHolder.GetComponentsInChildren<RevealSliderElement>();	

			for (int i=0; i<sliders.Length; i++){
				if (sliders[i].gameObject.name.IndexOf("Clipping") >= 0){
					roomSlider = sliders[i].GetComponentInChildren<RevealSliderElement>();
					roomSlider.reportEventState = false;
				}else if(sliders[i].gameObject.name.IndexOf("RevealBackground") >= 0){
					utilitySlider = sliders[i].GetComponentInChildren<RevealSliderElement>();
					utilitySlider.reportEventState = false;
				}
			}

		}
		if (utilitySlider != null){

			// This assumes a "Clipping" slider was found in the same search. A count of 1 does not
			// tell which of the two is open.
			int count = utilitySlider.isOpened ? 1 : 0;
			
			if (roomSlider.isOpened)
				count++;

			if (count == 1){
				BrareNexController.stateChangeEvent(roomStateName);
			}else if(count == 2){
				BrareNexController.stateChangeEvent(utilityStateName);
			}else{
				BrareNexController.stateChangeEvent(defaultStateName);
			}

		}
	}
}
