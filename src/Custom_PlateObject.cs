/*
 * Makes a plate that is filled by dragging a serving object onto it and eaten by a tap or by
 * dragging a utensil onto it. Awake adds the needed components at runtime. A toggle list is
 * created whose entry 0 is the empty graphic and whose entry i+1 is the uneaten object of
 * foodTypes[i]. Each food object gets a direct trigger and a texture swap, and the plate gets a
 * direct trigger with a global event action for fill notices. The toggle index is the only record
 * of which food the plate holds, and eating reads it to pick the food.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
public class Custom_PlateObject: MonoBehaviour, IOnClick, IOnDragOver {

	public GameObject EmptyGraphicGameObj;
	public EdibleData[] foodTypes;
    public string[] UtensilNames;

	public bool EatenAllAtOnce;
	public bool MustEmptyBeforeRefill;
	public bool ChangeNameWhenFilled;

	public string eatingEffectName;
	
	private ACTION_ToggleFromList toggleFromList;
	
	private TRIGGER_OnDirectEvent sendGlobalEvent;
	private ACTION_GlobalEvent onFillGlobalEvent;
	
	private TRIGGER_OnDirectEvent eatingEffectDirectEvent;
	private ParticleSystem eatingEffectPS;
	
	private string originalName;
	private bool hasTriggeredEating = false;

	public bool EdibleByTap = true;
	
	public void Awake() {
		List<GameObject> gameObjList = new List<GameObject>();
		// Entry 0 is the empty plate, so food i is at index i+1 throughout this class.
		gameObjList.Add(EmptyGraphicGameObj);
		//Add trigger,and texture swapping action to child edible objects.
		foreach(EdibleData food in foodTypes) {
			// EatFood activates this trigger to run the texture swap over the food's FoodStates
			// sprites.
			food.FoodUneatenGameObj.AddComponent<TRIGGER_OnDirectEvent>();
			ACTION_TextureSwap action = food.FoodUneatenGameObj.AddComponent<ACTION_TextureSwap>();
			action.Sprites = food.FoodStates;
			gameObjList.Add(food.FoodUneatenGameObj);
		}

        gameObject.AddComponent<TRIGGER_OnDirectEvent>();
		toggleFromList = gameObject.AddComponent<ACTION_ToggleFromList>();
		toggleFromList.Target = gameObjList.ToArray();

		// Activated when the plate is filled. Its paired action's EventName is set for the chosen
		// food just before each activation.
		sendGlobalEvent = gameObject.AddComponent<TRIGGER_OnDirectEvent>();
		onFillGlobalEvent = gameObject.AddComponent<ACTION_GlobalEvent>();
		
		originalName = gameObject.name;

		if(eatingEffectName != string.Empty) {
			GameObject tempObj = PrefabData.InstantiatePrefab(eatingEffectName, gameObject.transform);
			eatingEffectDirectEvent = tempObj.GetComponent<TRIGGER_OnDirectEvent>();
			eatingEffectPS = tempObj.GetComponentInChildren<ParticleSystem>();
		}
	}

	public void OnDragOver(SCR_InGameObject draggedObject) {
		for(int i = 0; i < foodTypes.Length; i++) {
			if(foodTypes[i].ServingObjectName == draggedObject.name) {

				if(MustEmptyBeforeRefill) {
					//If empty, allowed to refill with food.
					if(toggleFromList.GetIndex() != 0) {
						return;
					}
				}

				// Set before activation so the global event carries this food's event name.
				onFillGlobalEvent.EventName = foodTypes[i].OnFillGlobalEventName;
				sendGlobalEvent.ExternalActivate();

				// Overlay the provided food sprite
				// NOTE: The overlay is the first sprite defined for this food.
				toggleFromList.SetIndex(i+1, true);

				// Display uneaten food
				GameObject foodObj = foodTypes[i].FoodUneatenGameObj;
				SpriteRenderer foodObjSR = foodObj.GetComponent<SpriteRenderer>();

				// Shows the first of this food's state sprites again.
				if(foodObjSR != null && foodTypes[i].FoodStates.Length > 0) {
					foodObjSR.sprite = foodTypes[i].FoodStates[0];
				}
				
				// Change name
				if(ChangeNameWhenFilled) {
					gameObject.name = originalName + " " + foodTypes[i].FoodUneatenGameObj.name;
				}
				// Only the first food whose serving name matches is used.
				break;
			}
		}
        // Any drag re-arms all-at-once eating, whether it was a fill, a utensil, or an object that
        // matched nothing.
        hasTriggeredEating = false;
        for (int i = 0; i < UtensilNames.Length; i++)
        {
            // EatFood runs once for each entry in UtensilNames that matches the dragged object's
            // name.
            if (UtensilNames[i] == draggedObject.name)
            {                
                EatFood();
            }
        }
    }

	public void OnClick() {
		if(EdibleByTap) {
			EatFood();
		}
	}
	
	private void EatFood() {
		int index = toggleFromList.GetIndex();
		
		// Clears the plate in one step. The index is then 0, so further taps do nothing until a
		// drag re-arms hasTriggeredEating.
		if(EatenAllAtOnce && !hasTriggeredEating) {
			PlayEatingEffect(index);

			// Don't overlay the provided food sprite
			toggleFromList.SetIndex(0, true);

			// Remove name
			if(ChangeNameWhenFilled) {
				gameObject.name = originalName;
			}
			hasTriggeredEating = true;
		}
		else if(index > 0 && index <= foodTypes.Length) {
			EdibleData foodType = foodTypes[index-1];

			GameObject foodObj = foodType.FoodUneatenGameObj;

			if(foodObj != null) {
				TRIGGER_OnDirectEvent direct = foodObj.GetComponent<TRIGGER_OnDirectEvent>();
				
				if(direct != null) {
					direct.ExternalActivate();
					
					// The effect plays only if the food object still shows a sprite after its
					// trigger fires.
					if(foodObj.GetComponent<SpriteRenderer>().sprite != null) {
						PlayEatingEffect(index);
					}
				}
			}
		}
	}

	private void PlayEatingEffect(int foodTypeIndex) {
		// Uses the same 1-based index as the toggle list, so index 2 colours the effect with
		// foodTypes[1].
		if(eatingEffectDirectEvent != null && foodTypeIndex > 0 && foodTypeIndex <= foodTypes.Length) {
			eatingEffectPS.startColor = foodTypes[foodTypeIndex-1].FoodColor;
			eatingEffectDirectEvent.ExternalActivate();
		}
	}
}
