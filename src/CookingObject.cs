/*
 * Steps a food sprite through cooking, burning and reset stages while the object sits at its
 * inherited original position, timed by Time.time stamps. cookingIndex picks the stage:
 * UpdateCooking runs StartCooking for 0, StartBurning for 1 and StartReset for 2, and the first
 * two swap the sprite and advance the index. FixedUpdate fires the next stage when an elapsed-time
 * window is hit. ResetCooking returns all timers, flags and renderers to the start.
 */
using UnityEngine;

public class CookingObject : ResetObject
{

    //---------------------------------------------------------------

    /* GAME OBJECTS, SPRITES & PARTICLES */

    public GameObject cookingObject;
    public GameObject plate;
    public Sprite[] cookingsprites;
    public bool isStoveOn = true;

    //---------------------------------------------------------------
    // PRIVATE VARIABLES

    // tracker to see if stove state has been manually updated
    bool stoveStateChanged = false;

    // timer for different stove states
    float cookingTime = 0;
    float burningTime = 0;
    float resetTime = 0;

    // current stove state (off, cooking, burning, reset)
    int cookingIndex = 0;

    // ----------------------
    // FUNCTIONS


    // Use this for initialization
    void Start () {

		ResetCooking ();
	}

    void FixedUpdate()
    {
		if (IsObjectOnStove ()) {

			// intialize functions
			if (GetComponent<Renderer> ().enabled && cookingIndex == 0) {
				// Runs once per cycle, after this object's renderer has been enabled, because
				// StartCooking moves the index off 0.
				UpdateCooking (cookingIndex);
			}

			// stoveStateChanged is set when the stove was seen off, so the first step with it back
			// on restarts the current stage's timer instead of checking intervals.
			if (stoveStateChanged && isStoveOn) {
				TurnStoveOn (true);
				stoveStateChanged = false;
			}

			// check if the stove is on
			else if (isStoveOn) {
			
				// check if 5 seconds have passed
				if (cookingTime > 0) {
					float cookingIntervalPassed = Time.time - cookingTime;
					// Only a fixed step whose elapsed time lands between 5 and 5.05 s advances the
					// stage; StartBurning then zeroes cookingTime, so it fires once.
					if (cookingIntervalPassed > 5 && cookingIntervalPassed < 5.05f) {
						UpdateCooking (cookingIndex);
					} 
				}

				// check if 15 seconds have passed
				if (burningTime > 0) {
					float burningIntervalPassed = Time.time - burningTime;
					// At 15 s of burning, UpdateCooking with index 2 runs StartReset, which starts
					// the 30 s reset countdown.
					if (burningIntervalPassed > 15 && burningIntervalPassed < 15.05f) {
						UpdateCooking (cookingIndex);
					} 
				}

				// check if 30 seconds have passed
				if (resetTime > 0) {
					float resetIntervalPassed = Time.time - resetTime;
					if (resetIntervalPassed > 30 && resetIntervalPassed < 30.5f) {
						ResetCooking ();
					} 
				}

			// otherwise reset everything
			} else {
				// Zeroing every timer means no window can fire until the stove is turned on again.
				TurnStoveOn (false);
				stoveStateChanged = true;
			}

	
		}
       
	}

	public bool IsObjectOnStove () {
		// Compares against originalPostion from the base class; Unity's Vector3 == tolerates only
		// tiny differences, so any real move stops cooking.
		return transform.position == originalPostion;
	}

    public void TurnStoveOn(bool isOn)
    {

        if (isOn)
        {
            // Index 0 or 1 restarts the cooking timer and index 2 restarts the burning timer; no
            // case sets resetTime.
            switch (cookingIndex)
            {
                case 0:
                    cookingTime = Time.time;
                    break;

                case 1:
                    cookingTime = Time.time;
                    break;

                case 2:
                    burningTime = Time.time;
                    break;
            }
        } else
        {
            cookingTime = 0;
            burningTime = 0;
            resetTime = 0;
        }
        
    }

    void UpdateCooking (int index) {

        switch (index)
        {
            case 0:     // fry eggs
                StartCooking();
                break;

            case 1:    //burn eggs
                StartBurning();
                break;

            case 2:     // 30 secs - entire object resets
                StartReset();
                break;

        }

    }

    void StartCooking()
    {
        plate.GetComponent<Renderer>().enabled = true;
        resetTime = 0;
        cookingTime = Time.time;

        // The sprite is chosen before the increment, so indices 0 and 1 are shown and
        // cookingsprites needs at least two entries.
        ChangeCookingSprite(cookingIndex);

        cookingIndex++;
    }

    void StartBurning()
    {
        cookingTime = 0;
        burningTime = Time.time;

        ChangeCookingSprite(cookingIndex);

        cookingIndex++;
    }

    void StartReset()
    {
        burningTime = 0;
        resetTime = Time.time;
    }

    void ChangeCookingSprite(int index)
    {
        SpriteRenderer sr = cookingObject.GetComponent<SpriteRenderer>();
        sr.sprite = cookingsprites[index];
    }

    void ResetCooking()
    {

        cookingTime = 0;
        burningTime = 0;
        resetTime = 0;

        isStoveOn = true;
        stoveStateChanged = false;

        cookingIndex = 0;
        // Shows sprite 0 but hides both renderers until something enables this object's renderer
        // again.
        ChangeCookingSprite(0);
        cookingObject.GetComponent<Renderer>().enabled = false;
        plate.GetComponent<Renderer>().enabled = false;
    }
}
