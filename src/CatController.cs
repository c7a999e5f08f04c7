/*
 * Drives a cat by reading the tag of the Animator's current base-layer state each frame and
 * starting the matching Spine animation, iTween movement or target search. Awake sets the room
 * bools for the loaded scene, seeds activity and item weights, and fills the inherited target
 * dictionary with marker, exit and hiding-spot positions. The find states later pass those keys to
 * FindObject. The flags haveChoosenNextAction and lookingForObjects keep a state's action from
 * being repeated on later frames while they are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatController : AnimalController {

	/// <summary>
	/// Offsets applied by iTween.MoveBy in the jump states: up moves left and up, down moves right
	/// and down; DogController shrinks them.
	/// </summary>
	protected float jumpUpDistY = 5.5f;
	protected float jumpDownDistY = -6.0f;
	protected float jumpUpDistX = -4.0f;
	protected float jumpDownDistX = 4.0f;
	
	protected override void Awake () {
		
		base.Awake ();
		
		// Fill in the state machine variables
		SetUpStateMachine();
		
		speedX = 2.0f;
		speedXRunning = 12.0f;
		boundaryTop = -3.0f;
		
		// Story variables
		probabilitiesOfIndexItems = new float[] { 1.0f, 1.0f };
		// Weights per activity index, passed with the current index to chooseNextIndex when the
		// cat is idle on the ground.
		probabilitiesOfIndexActivities = new float[] { 0.4f, 0.2f, 0.2f, 0.1f };
		                 
		
		// First activity will be to find a random location
		nextThingToDo = 0;
		animator.SetInteger ("IndexOfActivities",nextThingToDo);  
		
		// Find an object index
		nextObjectToFind = 0;
		animator.SetInteger ("IndexToFind",nextObjectToFind);  
		
		// The keys it adds must match the strings given to FindObject in
		// mapAnimationToStateMachine.
		loadObjectDictionary();
	}
	
	protected override void Start () {
		
		base.Start ();
	}
  
	protected override void Update () {
		
		base.Update ();
		
		mapAnimationToStateMachine ();
		
	}
        
    private void SetUpStateMachine(){
		// Matching uses Contains, so any scene whose name includes either string counts; if
		// neither matches, both bools keep their previous values.
		string currentLevel = string.Empty;
        currentLevel = Application.loadedLevelName;
        string MASTER_BEDROOM_LEVEL = "BrooklynBrownston_Masterbedroom";
        string LAUNDRY_LEVEL = "BrooklynBrownstone_Laundryroom";
        
		if (currentLevel.Contains(MASTER_BEDROOM_LEVEL)){
        	animator.SetBool(Controller.InMasterbedroom.ToString(), true);
			animator.SetBool(Controller.InLaundryroom.ToString(), false);
		} else if (currentLevel.Contains(LAUNDRY_LEVEL)){
			animator.SetBool(Controller.InLaundryroom.ToString(), true);
			animator.SetBool(Controller.InMasterbedroom.ToString(), false);
		}
    }
    
    private void loadObjectDictionary(){
    	
    	// Cat can walk to any marker
    	GameObject[] randomLocations = GameObject.FindGameObjectsWithTag ("Marker");
    	
        // Cat can look for exits
    	GameObject[] exitLocations = GameObject.FindGameObjectsWithTag("ExitPoint");
        
        // Cat can hide in a HidingSpot
    	GameObject[] hidingSpotsLocations = GameObject.FindGameObjectsWithTag ("HidingSpot");
    	
    	// Only positions are kept, captured once in Awake, so tagged objects that move later are
    	// not followed.
    	List<Vector3> randomPositions = new List<Vector3> ();
    	foreach(GameObject obj in randomLocations){
    		randomPositions.Add(obj.transform.position);
    	}
    	
    	List<Vector3> exitLocationPostions = new List<Vector3> ();
    	foreach(GameObject obj in exitLocations){
    		exitLocationPostions.Add(obj.transform.position);
    	}
    	
    	List<Vector3> hidingSpotsLocationPostions = new List<Vector3> ();
    	foreach(GameObject obj in hidingSpotsLocations){
    		hidingSpotsLocationPostions.Add(obj.transform.position);
    	}
    	
    	targetDict.Add("randomLocation", randomPositions);
    	targetDict.Add("exits", exitLocationPostions);
    	targetDict.Add("hidingSpots", hidingSpotsLocationPostions);
    	
    }  
    
    private void mapAnimationToStateMachine(){
    	
   	   if (animator) {
   	   	
   	   	// Layer 0 is the base layer; only the first branch whose tag matches acts in a given
   	   	// frame.
   	   	AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
   	   	
   	   	// Example: in an idleOnGround state with no action chosen, a new index is written to
   	   	// IndexOfActivities and the looping idle animation restarts.
   	   	if (currentBaseState.IsTag ("idleOnGround") && !haveChoosenNextAction) {
				// Stay put for a little while
				nextThingToDo = chooseNextIndex(probabilitiesOfIndexActivities, nextThingToDo, "IndexOfActivities");
   	   			skeletonAnimation.state.SetAnimation(0, AnimationName.idle.ToString(), true);
   	   			
   	   		} else if (currentBaseState.IsTag("jump") && skeletonAnimation.AnimationName != AnimationName.jump.ToString()) {
   	   			// The AnimationName check makes this start once per entry instead of every frame;
   	   			// existing tweens stop before a half-second move of (-4, 5.5).
   	   			skeletonAnimation.state.SetAnimation(0, AnimationName.jump.ToString(), false);
   	   			iTween.Stop(gameObject);
   	   			iTween.MoveBy(gameObject, new Vector3(jumpUpDistX, jumpUpDistY, 0f), 0.5f);
   	   		} else if (currentBaseState.IsTag("jumpDown") && skeletonAnimation.AnimationName != AnimationName.jump.ToString()) {	
   	   			// The downward move of (4, -6) starts without stopping other tweens first.
   	   			skeletonAnimation.state.SetAnimation(0, AnimationName.jump.ToString(), false);
   	   			iTween.MoveBy(gameObject, new Vector3(jumpDownDistX, jumpDownDistY, 0f), 0.5f);
   	   		} else if (currentBaseState.IsTag ("rest1") && skeletonAnimation.AnimationName != AnimationName.rest1.ToString()) {
   	   			iTween.Stop (gameObject);
   	   			skeletonAnimation.state.SetAnimation(0, AnimationName.rest1.ToString(), true);
   	   		} else if (currentBaseState.IsTag ("bat") && skeletonAnimation.AnimationName != AnimationName.bat.ToString()) {
   	   			
   	   			skeletonAnimation.state.SetAnimation(0, AnimationName.bat.ToString(), true);
   	   		
   	   		} else if (currentBaseState.IsTag ("find_random") && !lookingForObjects) {

   	   			// lookingForObjects keeps FindObject from being called again on later frames while
   	   			// the search is on.
   	   			FindObject("randomLocation");

   	   		} else if (currentBaseState.IsTag ("find_exit") && !lookingForObjects) {
   	   			
   	   			FindObject("exits");
   	   			
   	   		} else if (currentBaseState.IsTag ("find_hidingSpot") && !lookingForObjects) {
   	   			
   	   			FindObject("hidingSpots");
   	   			
   	   		} else if (currentBaseState.IsTag ("find_litterBox") && !lookingForObjects) {
				
				// The flag is set first so the next frame skips this branch; FoundObject is reset
				// and Find fired before the walk begins.
				lookingForObjects = true;
				animator.SetBool(Controller.FoundObject.ToString(), false);
				animator.SetTrigger(Controller.Find.ToString());
				
				// FindGameObjectWithTag returns null when nothing has the tag, so the scene needs
				// a LitterBox-tagged object or the next line throws.
				GameObject target = GameObject.FindGameObjectWithTag(specialTags.LitterBox.ToString());
				MoveToTarget(target.transform.position);
				
				// The next item index comes from probabilitiesOfIndexItems and is written to
				// IndexToFind for the Animator.
				nextObjectToFind = chooseNextIndex(probabilitiesOfIndexItems, nextObjectToFind, Controller.IndexToFind.ToString());      
				
   	   		} else if (currentBaseState.IsTag ("find_toy") && !lookingForObjects) {
				
				lookingForObjects = true;
				animator.SetBool(Controller.FoundObject.ToString(), false);
				animator.SetTrigger(Controller.Find.ToString());
				
				iTween.Stop (gameObject);
				GameObject target = GameObject.FindGameObjectWithTag(specialTags.Toy.ToString());
				// The toy search runs at speedXRunning (12) rather than the walking speed of 2.
				speed = speedXRunning;
				MoveToTarget(target.transform.position);
				
				nextObjectToFind = chooseNextIndex(probabilitiesOfIndexItems, nextObjectToFind, Controller.IndexToFind.ToString());	
				 
   	   		} else if (currentBaseState.IsTag ("angry")) {
				
				// Runs every frame in the state: movement stops, speed is zero, and the cleared
				// flag lets a later find state start a new search.
				lookingForObjects = false;
				iTween.Stop (gameObject);
				speed = 0f;
				
   	   		} 
   	   	
   	   }
    	
    }
    
}
