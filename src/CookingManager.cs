/*
 * Drives each dumpling through a tap-by-tap cooking cycle. Every tap calls SetDumplingStatus,
 * which moves the dumpling's integer dumplingState one CookingState step forward and either swaps
 * its sprite or shows its pot or plate copy. Three parallel arrays indexed by dumplingID (the raw
 * dumpling, its pot copy and its plate copy) are switched on and off so that each stage shows the
 * right copy. FixedUpdate gives a dumpling its cooked look five seconds after it starts boiling.
 * Once every dumpling has been eaten and cleared, it runs ResetCooking ten seconds later. The
 * stove sets isWaterBoiling and calls CookDumplingsInPot to restart the cook timers.
 */
using UnityEngine;

public class CookingManager : MonoBehaviour {
  /// <summary>
  /// Together with potDumplings and plateDumplings, this must hold at least NUM_OF_DUMPLINGS
  /// entries in matching order, because loops and dumplingID lookups index all three with the same
  /// number.
  /// </summary>
  public Dumpling[] dumplings;
  public GameObject[] potDumplings;
  public GameObject[] plateDumplings;
  public MeatBowl meatBowl;

  public bool isWaterBoiling = true;
  public bool isPotOnStove = true;

  public GameObject boilingPot;
	public GameObject plate;

	public Sprite dirtyPlate;

	/// <summary>
	/// Indexed by state value: 0 StartState, 1 MeatInBowl, 2 FoldDumplings, 3 DumplingsInBoil, 4
	/// DumplingsOnPlate, as the Animate methods and ResetCooking apply them.
	/// </summary>
	public Sprite[] dumplingSprites;

	private int NUM_OF_DUMPLINGS = 7;

  /// <summary>
  /// These values run 0 to 6 and are compared with Dumpling.dumplingState by casting, so reordering
  /// them changes what each tap does and which sprite index is shown.
  /// </summary>
  private enum CookingState
  {
    StartState,
    MeatInBowl,
    FoldDumplings,
    DumplingsInBoil,
    DumplingsOnPlate,
    DumplingsEaten,
    EmptyPlate,
  }

  private float[] cookingTimes;
  private float resetTime;
  private bool resetFlag;

  public bool resetState;
  public bool dumplingsCooking;

  private int numberOfEatenDumplings;
  /// <summary>
  /// Pot copies reset to sprite 2, the folded look, and plate copies to sprite 3, the cooked look,
  /// so each copy already matches the stage at which it appears.
  /// </summary>
  private int PLATE_RESET = 3;
  private int POT_RESET = 2;

  private GerCookingData cookingData;
  private int cookingState;
	// Use this for initialization
	void Start () 
  {
   
    cookingTimes = new float[NUM_OF_DUMPLINGS];
    ResetDumplings();
    
    // If saved data exists, a currentState of 0 copies the scene's dumplings and bowl into it; any
    // other value replaces the scene references with the stored ones, so cookingData.dumplings
    // needs at least dumplings.Length entries.
    if(cookingData != null)
    {
    if(cookingData.currentState == 0)
    {
       for(int i=0; i<dumplings.Length; ++i)
      {
        cookingData.dumplings[i] = dumplings[i];
      }
      cookingData.meatBowl = meatBowl;
    }
    else
    {
        for(int i=0; i<dumplings.Length; ++i)
      {
       dumplings[i] = cookingData.dumplings[i];
      }
      meatBowl = cookingData.meatBowl;
    }
    }
	}


	void FixedUpdate () 
  {
    for(int i=0; i < NUM_OF_DUMPLINGS; i++)
    {
      //five seconds currently...
      if(dumplings[i].dumplingState == (int)CookingState.DumplingsInBoil)
      {
        // Example: a dumpling put into boiling water at 12.0 s gets its cooked look on the fixed
        // step where Time.time lands between 17.0 and 17.05 s, not on every step after that.
        float timer = Time.time - cookingTimes[i];
        if(timer > 5.0f && timer < 5.05f)
        {
          DumplingIsCooked(dumplings[i]);
        }
      }
    }

    // Set by AnimateEmptyPlate. The flag is cleared here, so ResetCooking runs once, on the first
    // fixed step 10 to 12 seconds after resetTime.
    if(resetFlag)
    {
      float resetTimer = Time.time - resetTime;
      if(resetTimer > 10.0f && resetTimer < 12.0f)
      {
        print (" RESET COOKING ");
        resetFlag = !resetFlag;
        ResetCooking ();
      }
    }
  }

  /// <summary>
  /// Each call moves the dumpling exactly one step. A dumpling in DumplingsInBoil goes to the plate
  /// on the next tap whether or not five seconds have passed, and EmptyPlate (6) falls to default,
  /// so further taps do nothing.
  /// </summary>
  public void SetDumplingStatus(Dumpling dump)
  {
    switch(dump.dumplingState)
    {
      case (int)CookingState.StartState:
        AnimateBowlTouchPlaceMeatInDumpling(dump);
        break;
      case (int)CookingState.MeatInBowl:
        AnimateFoldDumplings(dump);
        break;
      case (int)CookingState.FoldDumplings:
        AnimateDumplingsInBoil(dump);
        break;
      case (int)CookingState.DumplingsInBoil:
        AnimateDumplingsOnPlate(dump);
        break;
      case (int)CookingState.DumplingsOnPlate:
        AnimateDumplingsEaten(dump);
        break;
			case (int)CookingState.DumplingsEaten:
				AnimateEmptyPlate(dump);
				break;
      default:
        break;
    }
  }

  public void SendMeatTap (int dumplingIndex) {
    SetDumplingStatus(dumplings[dumplingIndex]);
  }


  private void AnimateBowlTouchPlaceMeatInDumpling(Dumpling dump)
  {
    //Empty dumpling changed to Meat in dumpling
    dump.dumplingState++;
    ChangeDumplingSprite(dump.gameObject, dump.dumplingState);
  }
  
  private void AnimateFoldDumplings(Dumpling dump)
  {
    //Move to next state and load new sprite
    dump.dumplingState++;
    ChangeDumplingSprite(dump.gameObject, dump.dumplingState);
  }
  
  private void AnimateDumplingsInBoil(Dumpling dump)
  {
    // With the pot off the stove the tap is ignored and the dumpling stays folded. With the pot on
    // but the water not boiling, the dumpling enters the pot without a start time until
    // CookDumplingsInPot stamps one.
    if(isPotOnStove)
    {
      ChangeDumplingToNewObject(dump.dumplingID, true);
      // This indexes dumplings by dumplingID, so the tapped Dumpling's ID must equal its array
      // position.
      dumplings[dump.dumplingID].dumplingState ++;
      
      if(isWaterBoiling)
      {
        dumplingsCooking = true;
        cookingTimes[dump.dumplingID] = Time.time; 
      }
    }
  }

  /// <summary>
  /// Every dumpling already in the pot restarts its five-second timer from now, so dumplings added
  /// before boiling cook from this moment.
  /// </summary>
  public void CookDumplingsInPot()
  {
    isWaterBoiling = true;
    for(int i=0; i < NUM_OF_DUMPLINGS; i++)
    {
      if(dumplings[i].dumplingState == (int)CookingState.DumplingsInBoil)
      {
        cookingTimes[i] = Time.time;
      }
    }
  }

  private void AnimateDumplingsOnPlate(Dumpling dump)
  {
    dumplingsCooking = false;
    dump.dumplingState++;
    ChangeDumplingToNewObject(dump.dumplingID, false);
  }

  private void AnimateDumplingsEaten(Dumpling dump)
  {
    dump.dumplingState++;
    //Have to change sprite on the plate object too
    ChangeDumplingSprite(plateDumplings[dump.dumplingID], dump.dumplingState-1);
    // Counted on the eaten tap, so the total reaches NUM_OF_DUMPLINGS on the last eaten tap and
    // the check in AnimateEmptyPlate passes on the following clearing tap.
    numberOfEatenDumplings++;
  }

  private void AnimateEmptyPlate(Dumpling dump)
  {
    dump.dumplingState ++;
    plateDumplings[dump.dumplingID].GetComponent<Renderer>().enabled = false;
    plateDumplings[dump.dumplingID].GetComponent<Collider>().enabled = false;

    if(numberOfEatenDumplings >= NUM_OF_DUMPLINGS)
    {
      SpriteRenderer plateRenderer = plate.GetComponent<SpriteRenderer>();
			plateRenderer.sprite = dirtyPlate;
			resetFlag = true;
			resetTime = Time.time;
    }
  }

  private void ChangeDumplingSprite(GameObject dump, int index)
  {
    SpriteRenderer dumpRenderer = dump.GetComponent<SpriteRenderer>();
    dumpRenderer.sprite = dumplingSprites[index];
  }

  /// <summary>
  /// true shows the pot and the pot copy and hides the raw dumpling; false moves the dumpling from
  /// pot to plate by hiding the pot copy and showing the plate copy.
  /// </summary>
  private void ChangeDumplingToNewObject(int dumplingIndex, bool isPot)
  {
    if(isPot)
    {
      boilingPot.GetComponent<Renderer> ().enabled = true;
      potDumplings[dumplingIndex].GetComponent<Renderer>().enabled = true;
      potDumplings[dumplingIndex].GetComponent<Collider>().enabled = true;
      dumplings[dumplingIndex].GetComponent<Renderer>().enabled = false;
    }
    else
    {
			plate.GetComponent<Renderer> ().enabled = true;
      potDumplings[dumplingIndex].GetComponent<Renderer>().enabled = false;
      potDumplings[dumplingIndex].GetComponent<Collider>().enabled = false;
      plateDumplings[dumplingIndex].GetComponent<Renderer>().enabled = true;
      plateDumplings[dumplingIndex].GetComponent<Collider>().enabled = true;
      dumplings[dumplingIndex].GetComponent<Renderer>().enabled = false;
    }
  }

  public void DumplingIsCooked (Dumpling dump) 
  {
    if(dump.dumplingState == (int)CookingState.DumplingsInBoil)
    {
      // The state is still DumplingsInBoil (3), so the pot copy switches from sprite 2 to 3, and
      // the ping-pong loops keep it bobbing by 0.1 on y and tilting by 0.05 on x every 0.1 s.
      ChangeDumplingSprite(potDumplings[dump.dumplingID], dump.dumplingState);
      iTween.MoveBy(potDumplings[dump.dumplingID], iTween.Hash("y", 0.1, "easeType", "easeInBounce", "loopType", "pingPong", "time", 0.1));
      iTween.RotateBy(potDumplings[dump.dumplingID], iTween.Hash("x", 0.05, "easeType", "easeInBounce", "loopType", "pingPong", "time", 0.1));
    }
  }

  public void ResetCooking()
  {
    resetFlag = false;
    numberOfEatenDumplings = 0;
    // This runs first so every raw dumpling is visible and tappable again before its sprite and
    // state are cleared.
    ResetDumplings();

    for(int i=0; i < dumplings.Length; i++)
    {
      ChangeDumplingSprite(dumplings[i].gameObject, 0);
      dumplings[i].ResetDumpling();
      ChangeDumplingSprite(potDumplings[i].gameObject, POT_RESET);
      ChangeDumplingSprite(plateDumplings[i].gameObject, PLATE_RESET);
    }
		boilingPot.GetComponent<Renderer> ().enabled = true;
		plate.GetComponent<Renderer> ().enabled = true;
    meatBowl.ResetBowl();
  }

  /// <summary>
  /// Shows only the raw dumplings and hides all pot and plate copies, which is the StartState
  /// layout; both Start and ResetCooking call this.
  /// </summary>
  private void ResetDumplings()
  {
    for(int i=0; i < NUM_OF_DUMPLINGS; i++)
    {
      plateDumplings[i].GetComponent<Renderer>().enabled = false;
      plateDumplings[i].GetComponent<Collider>().enabled = false;
      potDumplings[i].GetComponent<Renderer>().enabled = false;
      potDumplings[i].GetComponent<Collider>().enabled = false;
      dumplings[i].GetComponent<Renderer>().enabled = true;
      dumplings[i].GetComponent<Collider>().enabled = true;
    }
  }
}
