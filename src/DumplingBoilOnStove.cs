/*
 * Cooks the pot dumplings one by one while the pot sprite is visible, swapping each to a cooked
 * sprite and setting it bobbing with iTween. FixedUpdate restarts the shared timer and the boil
 * particles whenever the pot appears, and stops cooking when the pot is hidden; cooked flags
 * persist.
 */
using UnityEngine;


	public class DumplingBoilOnStove : MonoBehaviour {
		
		public GameObject[] potDumplings;
		public Sprite dumplingCookedSprite;
		public SpriteRenderer pot; 
		public ParticleSystem boil;
		
		int NUM_OF_DUMPLINGS = 7;
		float startTime;
		bool[] isCooked;
		float[] randomTime;
		bool startCooking;
		
		int randomRange;
		bool randomized;
		
		void Start () {
			// Holds seven entries to match NUM_OF_DUMPLINGS, so potDumplings needs at least that
			// many elements.
			int[] times = new int[7] { 3, 3, 13, 7, 9, 11, 5};
			randomized = false;
			 isCooked = new bool[NUM_OF_DUMPLINGS];
			 randomTime = new float[NUM_OF_DUMPLINGS];
			 randomRange = 3;
			 
			for(int i = 0; i < NUM_OF_DUMPLINGS; i ++) {
				isCooked[i] = false;
				randomized = true;
				randomTime[i] = times[i];
			}
			
			startTime = Time.time;
			startCooking = false;
			
			boil.Stop();
		} 
		
		void FixedUpdate () {
			if(!pot.enabled) {
				startCooking = false;
				boil.Stop();
			} else {
				if(startCooking == false){ 
					startCooking = true;
					startTime = Time.time;
					boil.Play();
				}
			}
		
			if(startCooking) {
				for(int i = 0; i < NUM_OF_DUMPLINGS; i++) {
				
					if(!isCooked[i]) {
						float sec = (Time.time - startTime);
						if(sec > randomTime[i]) {
				
							DumplingIsCooked(i);
							// Resetting the shared timer makes each delay count from the previous
							// cook, and later dumplings in the same pass see 0 seconds. The order
							// is therefore 0, 1, 6, 3, 4, 5, 2, at gaps of 3, 3, 5, 7, 9, 11 and
							// 13 seconds.
							startTime = Time.time;
						}
					}
				}
			}
		}
		
		void ChangeDumplingSprite(int index) {
			SpriteRenderer renderer = potDumplings[index].GetComponent<SpriteRenderer>();
			renderer.sprite = dumplingCookedSprite;
		}
		
		public void DumplingIsCooked(int index) {
			isCooked[index] = true;
			ChangeDumplingSprite(index);
			
			iTween.MoveBy(potDumplings[index], iTween.Hash("y",0.1f,"easeType", "easeInBounce", "loopType","pingPong", "time", 0.5));
			
			iTween.RotateBy(potDumplings[index], iTween.Hash("x", 0.05f, "easeType","easeInBounce", "loopType", "pingPong", "time", 0.1));
			
			  
		}
		
	} 
