/*
 * Drives a Spine-animated animal from an Animator state machine. Each frame, the current state's
 * tag picks the Spine animation and sound, and some tags also stop tweens. FixedUpdate moves the
 * animal horizontally at the speed of the playing animation. FindObject and MoveToTarget tween it
 * to a point, and while lookingForObjects is set the normal movement is paused until
 * timeMoveToTarget elapses. Then FoundObject is set so the Animator can go on. choose and
 * chooseNextIndex pick weighted random indices for the Animator's integer parameters.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class AnimalController : MonoBehaviour {

	public bool faceRight = true;
	public float speedX = 2f;
	public float speedY;
	public float speedXRunning = 8f;
	public float speedXTrotting = 4f;
	public AudioClip walkingSound;
	public AudioClip runningSound;
	public AudioClip sleepingSound;
	public AudioClip eatingSound;
	/// <summary>
	/// The toy point is the toy's x minus offsetCenterOfInteractiveObject. When the animal is
	/// farther than this distance from it and CanLookForToy is true, Update sets LookForToy.
	/// </summary>
	public float minDistanceInteractiveObject = 2f;
	public float offsetCenterOfInteractiveObject = 2.2f;
	
	protected SkeletonAnimation skeletonAnimation;
	protected bool haveChoosenNextAction = false;
	protected Animator animator;
	private float  timer = 0;
	protected bool lookingForObjects = false;//bool to test if the animation is looking for an object
	/// <summary>
	/// Expected length in seconds of the current tween. Update counts timer up to this value before
	/// setting FoundObject.
	/// </summary>
	protected float timeMoveToTarget = 0;

	protected Dictionary<string,List<Vector3>> targetDict;
	/// <summary>
	/// MoveToTarget clamps any target y above this value down to it.
	/// </summary>
	protected float boundaryTop = 500f;//whichver object outside border top switch back
	private GameObject interactiveObject;
	
	/// <summary>
	/// Taken from the ExitPoint-tagged object in Awake. If there is no such object, it stays the
	/// zero vector.
	/// </summary>
	protected Vector3 exitPoint;
	private const int animationLayer = 0; //always zero because base layer
	private const string tagForToys = "Toy";
	private const string tagForExit = "ExitPoint";
	
	/// <summary>
	/// The x position from the previous LateUpdate, used to tell which way a tween moved the
	/// animal.
	/// </summary>
	private float prePosX;


	protected float[] probabilitiesOfIndexActivities;
	protected float[] probabilitiesOfIndexItems ;
	protected int nextThingToDo = 0;
	protected int nextObjectToFind =0;
	/// <summary>
	/// Units per second of the playing animation, set each FixedUpdate. The idle, idle1, hang,
	/// angry and hangSheared states zero it, and MoveToTarget uses speedX in its place when it is
	/// zero.
	/// </summary>
	protected float speed;
	
	protected bool debug =false;
	
	protected AudioSource animalAudioSource;


	protected virtual void Awake(){

		prePosX = transform.position.x;
		animator = GetComponent<Animator>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		

		targetDict = new Dictionary<string, List<Vector3>>();


		// Only the first object found with the Toy tag is used. With none, Update skips the toy
		// check.
		interactiveObject = GameObject.FindWithTag(tagForToys);
		GameObject exitGameObject = GameObject.FindWithTag(tagForExit);
		if (exitGameObject) {
			exitPoint =  exitGameObject.transform.position;
		}

		// An Animator on this object is required from this point on.
		animator.SetBool (Controller.FoundObject.ToString(), false);

		// Each animal adds its own AudioSource at runtime, so one animal's clip never replaces
		// another's.
		animalAudioSource = gameObject.AddComponent<AudioSource> ();

	}

	protected virtual void Start(){

	}


	
	protected virtual void OnEnable(){

	}

	protected virtual void OnDisable(){

		// Stops only this animal's tweens; the other animals keep moving.
		iTween.Stop(gameObject);
		
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		


		if (lookingForObjects) {

			timer += Time.deltaTime;
		}

		// When the tween's expected time has passed, the search ends and FoundObject is set. For
		// example, a 5-unit trip at speed 2 waits 2.5 seconds.
		if (lookingForObjects && timer >= timeMoveToTarget) {
			lookingForObjects = false;
			timer = 0;
			animator.SetBool (Controller.FoundObject.ToString (), true);
		}

		mapSpineAnimationToAnimator ();

		if(interactiveObject != null){
			// Uses the animal's own z, so only the x and y gap counts toward the distance.
			float xPos = interactiveObject.transform.position.x - offsetCenterOfInteractiveObject;
			Vector3  toyPos = new Vector3(xPos,interactiveObject.transform.position.y,gameObject.transform.position.z);
			float distanceBetweenObjectAndAnimal = Vector3.Distance(toyPos,gameObject.transform.position);
			bool canLookForToy = animator.GetBool (Controller.CanLookForToy.ToString());
			if(canLookForToy && distanceBetweenObjectAndAnimal > minDistanceInteractiveObject ){
				animator.SetTrigger (Controller.LookForToy.ToString());
			}

		}



	}

	protected virtual void FixedUpdate(){
		
		//set the position of the animal
		GetComponent<Rigidbody2D> ().WakeUp ();
		
		// The facing side gives the sign of horizontal motion.
		int dir = faceRight ? 1 : -1;
		
		string current = skeletonAnimation.AnimationName;
		
		// Speed follows the Spine animation actually playing, not the Animator state, so it
		// changes only after mapSpineAnimationToAnimator has switched the animation.
		if (current == AnimationName.move.ToString() || current == AnimationName.moveSheared.ToString()) {
			
			speed = speedX;
		} else if (current == AnimationName.run.ToString()) {
			
			speed = speedXRunning;
			
		} else if (current == AnimationName.trot.ToString()) {
			
			speed = speedXTrotting;
			
		} else {
			speed = 0;
		}



		// During a tween to a target, this translation is skipped so the two movements don't add
		// up.
		if (!lookingForObjects) {
			
			// Time.deltaTime gives the fixed step here. For example, speedX 2 with a 0.02 step
			// while facing left moves x by -0.04 per step.
			Vector2 velocity = new Vector2 (speed * Time.deltaTime * dir, speedY * Time.deltaTime);


			
			// Skips the translate when both speeds are effectively zero.
			if (velocity.sqrMagnitude > 0.0001f) {
				transform.Translate ((Vector3)velocity, Space.World);
				
			}

		} 
		
		
		
		
	}

	/// <summary>
	/// Only while a tween moves the animal with a non-zero speed does it turn to face the x
	/// direction it just moved. prePosX is updated every frame so that each frame compares with the
	/// one before.
	/// </summary>
	protected virtual void LateUpdate(){
		if (speed != 0 && lookingForObjects) {
			if (gameObject.transform.position.x < prePosX  && faceRight) {
				flip ();
				
			} else if (gameObject.transform.position.x > prePosX && !faceRight) {
				flip();
			}
			
			
		}

		prePosX =transform.position.x;

	}
	

	/// <summary>
	/// Negating the local x scale mirrors the animal and its children. faceRight also sets the
	/// direction that FixedUpdate uses.
	/// </summary>
	protected virtual void  flip (){
		
		// Switch the way the player is labelled as facing.
		faceRight = !faceRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
		
		
		
	}




	/// <summary>
	/// Fires the Find trigger, clears FoundObject, starts the search timer and tweens toward a
	/// random stored position for objectName. If the key is unknown or the list is empty, it only
	/// logs, and the timer then runs against the last timeMoveToTarget.
	/// </summary>
	protected void FindObject(string objectName){
		animator.SetTrigger(Controller.Find.ToString());
		lookingForObjects = true;
		animator.SetBool (Controller.FoundObject.ToString (), false);
		if(targetDict.ContainsKey(objectName)){
			
			List<Vector3> targets = targetDict[objectName]; 
			
			if(targets.Count > 0){
				// The integer Random.Range excludes its maximum, so the index is always from 0 to
				// Count-1.
				int index = Random.Range (0, targets.Count);
				Vector3 targetPos = targets[index];
				MoveToTarget(targetPos);
			}else{
				Debug.Log(" no position data found for the target string in dict");
			}

		}else{
			Debug.Log("target dictionary does not contain destionation key");
		}
		
	}

	protected void MoveToTarget(Vector3 target){

		if(target.y >= boundaryTop){
			target.y = boundaryTop;
		}

		// Keeps the animal's own z, so the tween never changes its depth.
		target = new Vector3(target.x,target.y,gameObject.transform.position.z);

		//to calculate the max time this animation could take calc distance between and then speed
		float distanceToTravel = Vector3.Distance(gameObject.transform.position,target);
		float time = 0;//max time animation should take 
		
		// Speed is zero whenever a non-moving animation plays, which would make the time infinite,
		// so walking speed is used in its place.
		if(speed == 0){
			speed = speedX;
		}
		
		
		
		// Example: a distance of 6 at speed 2 gives a linear 3-second tween, and Update sets
		// FoundObject after 3 seconds.
		time = distanceToTravel / speed;
		
		float minDistance = .5f;
		
		// Trips of 0.5 units or less get no tween, and the search still ends after 0.1 seconds.
		if(distanceToTravel > minDistance){			
			timeMoveToTarget = time;
			iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", time,"easetype",iTween.EaseType.linear));
		}else {
			timeMoveToTarget = .1f;
		}
		


		
	}

	/// <summary>
	/// Tweens to the exit point without firing Find, so lookingForObjects and FoundObject keep
	/// their current values.
	/// </summary>
	protected void Exit(){
		MoveToTarget(exitPoint);
	}
	

	
	/// <summary>
	/// Draws weighted indices until one differs from indexToChange, then writes it to the named
	/// Animator integer. Some other index must have a positive weight, or the draw keeps returning
	/// the excluded one.
	/// </summary>
	protected int chooseNextIndex(float[] probabilityArray,int indexToChange,string integerInAnimatorToUpdate){//index to change is the index not to change to 
		
		int index = choose(probabilityArray);
		
		//don't repeat the same next action as last ex don't sleep and wake up twice
		if(index == indexToChange){
			return chooseNextIndex(probabilityArray,indexToChange,integerInAnimatorToUpdate);
		}else{
			animator.SetInteger(integerInAnimatorToUpdate,index);
			
			if(debug){
				print(integerInAnimatorToUpdate + " is  " + index);
			}
			return index;
		}
		
	}
	
	//returns index of probability out of input probabilities
	protected int choose(float[] probabilitiesArray){
		
		// Weights need not sum to 1, because the random point is scaled by their total.
		float total = 0f;
		
		foreach(float elem in probabilitiesArray){
			total += elem;
			
		}
		
		float randomPoint = Random.value * total;
		
		
		
		// Walks the weights in cumulative order. With {1,2,1}, the total is 4, and a point of 2.5
		// is not below 1, so it drops to 1.5, which is below 2 and returns 1. The last index is
		// never compared and takes whatever remains, including a point exactly at the total.
		for(int i= 0;i<probabilitiesArray.Length-1;i++){
			if(randomPoint<probabilitiesArray[i]){
				return i;
			}else{
				randomPoint -= probabilitiesArray[i];
			}
			
		}
		
		return probabilitiesArray.Length -1;//returns last index 
		
	}

	/// <summary>
	/// Each frame, reads the tag of the base layer's current state and starts the matching Spine
	/// animation only when it is not already playing, so loops aren't restarted every frame.
	/// </summary>
	private void mapSpineAnimationToAnimator(){

		if(animator){
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(animationLayer); 
			
			// This is cleared on every frame, so subclasses see false after each base Update
			// unless they set it again.
			haveChoosenNextAction = false;
			
			if(info.IsTag("start") && skeletonAnimation.AnimationName != AnimationName.idle.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.idle.ToString(), true);
				
				
			}else if(info.IsTag("idle") && skeletonAnimation.AnimationName != AnimationName.idle.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.idle.ToString(), true);
				iTween.Stop(gameObject);
				speed = 0;
				
			}else if(info.IsTag("idle1") && skeletonAnimation.AnimationName != AnimationName.idle1.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.idle1.ToString(), true);
				iTween.Stop(gameObject);
				speed = 0;
				
			}else if(info.IsTag("eat") && skeletonAnimation.AnimationName != AnimationName.eat.ToString()){
				
				
				// Eat plays once and then queues a looping idle. After idle starts, the eat check
				// matches again if the Animator is still tagged eat, so eat replays.
				skeletonAnimation.state.SetAnimation(0, AnimationName.eat.ToString(), false);
				skeletonAnimation.state.AddAnimation(0, AnimationName.idle.ToString(),true,0);

				if(eatingSound != null){
					
					animalAudioSource.clip = eatingSound;
					animalAudioSource.Play();
					
					
				}
				
			}else if(info.IsTag("move") && skeletonAnimation.AnimationName != AnimationName.move.ToString() ){
				
				skeletonAnimation.state.SetAnimation(0,AnimationName.move.ToString() , true);
				
				if(walkingSound != null){
					
					animalAudioSource.clip = walkingSound;
					animalAudioSource.Play();
					
					
				}
				
			}else if(info.IsTag("run") && skeletonAnimation.AnimationName != AnimationName.run.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.run.ToString(), true);
				
				if(runningSound != null){
					// The branch below sets looping again for all moving and rest states, so this
					// value is kept for run.
					animalAudioSource.loop = true ;
					animalAudioSource.clip = runningSound;
					animalAudioSource.Play();
					
					
				}
				
			}else if(info.IsTag("trot") && skeletonAnimation.AnimationName != AnimationName.trot.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.trot.ToString(), true);
				if(runningSound != null){
					
					animalAudioSource.clip = runningSound;
					animalAudioSource.Play();
					
					
				}
				
			}else if(info.IsTag("rest") && skeletonAnimation.AnimationName != AnimationName.rest.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.rest.ToString(), true);
				if(sleepingSound != null){
					
					animalAudioSource.clip = sleepingSound;
					animalAudioSource.Play();
					
					
				}
				
			}else if(info.IsTag("sit") && skeletonAnimation.AnimationName != AnimationName.sit.ToString()){
				
				skeletonAnimation.state.SetAnimation(0, AnimationName.sit.ToString(), true);
				
				
			}else if(info.IsTag("hang") && skeletonAnimation.AnimationName != AnimationName.hang.ToString()){
				
				iTween.Stop(gameObject);
				speed = 0;
				skeletonAnimation.state.SetAnimation(0, AnimationName.hang.ToString(), true);

				
				
			}else if(info.IsTag("angry") && skeletonAnimation.AnimationName != AnimationName.angry.ToString()){
				
				iTween.Stop(gameObject);
				speed = 0;
				skeletonAnimation.state.SetAnimation(0, AnimationName.angry.ToString(), true);

				
				
			}else if(info.IsTag("hangSheared") && skeletonAnimation.AnimationName != AnimationName.hangSheared.ToString()){
				
				iTween.Stop(gameObject);
				speed = 0;
				skeletonAnimation.state.SetAnimation(0, AnimationName.hangSheared.ToString(), true);
				
				
				
			}
			
			//switch off audiosource if not moving
			if(info.IsTag("move") || info.IsTag("run") || info.IsTag("trot") || info.IsTag("rest")){
				// Move, run, trot and rest keep their clip looping, eat plays its sound once, and
				// every other state stops the audio on every frame.
				animalAudioSource.loop = true;
			}else{
			animalAudioSource.loop = false;
			if(!info.IsTag("eat"))
			animalAudioSource.Stop();
			}
		}


	}
	

}
