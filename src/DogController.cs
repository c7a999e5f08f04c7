using UnityEngine;

public class DogController : CatController {

	protected override void Awake () {
		
		base.Awake ();
		
		// Look for toys and litter box
		probabilitiesOfIndexItems = new float[] { 0.3f, 0.1f };
		probabilitiesOfIndexActivities = new float[] {0.2f, 0.2f, 0.2f, 0.2f, 0.1f, 0.1f};
		
		// First activity will be to find a random location
		nextThingToDo = 0;
		animator.SetInteger (Controller.IndexOfActivities.ToString(), nextThingToDo);  
		
		// Find an object index
		nextObjectToFind = 0;
		animator.SetInteger (Controller.IndexToFind.ToString(), nextObjectToFind);  

		jumpUpDistY = 2.0f;
		jumpDownDistY = -2.0f;
		jumpUpDistX = -2.0f;
		jumpDownDistX = 2.0f;
	}

	protected override void Update () {
		
		base.Update ();
	}
    
}
