/*
 * Runs the stove sequence that heats the pot. With the door open, firewood pieces are moved in
 * until three are counted. LightMatch then shows a small flame and stamps firewoodTimer and
 * boilTimer. FixedUpdate grows the flame five seconds after lighting and starts boiling ten
 * seconds after lighting, which sets CookingManager.isWaterBoiling and calls CookDumplingsInPot.
 * AnimateCloseFireOut stops the water boiling, and ResetStove returns everything to the unlit
 * start. Start itself shows the large flame, boils water and opens the door, so the scene begins
 * with the fire already going.
 */
using UnityEngine;

public class StoveManager : MonoBehaviour {
  public StoveDoor door;
  public int stoveState;
  public CookingManager cookManager;
  public ParticleSystem smoke;

  /// <summary>
  /// Parallel arrays indexed by firewood ID; ResetStove walks originalFirewood.Length, so
  /// firewoodInStove needs at least as many entries.
  /// </summary>
  public Firewood[] originalFirewood;
  public GameObject[] firewoodInStove;
  public GameObject boilingPot;

  public LightMatch match;
  public GameObject smallFire;
  public Sprite smFire;
  public Sprite largeFire;

  public bool isDoorOpen = true;
  private int MAX_FIREWOOD = 3;
  /// <summary>
  /// A value of 0 means the timer is idle; otherwise it holds the Time.time of lighting, which
  /// FixedUpdate measures from.
  /// </summary>
  private float firewoodTimer;
  private float boilTimer;
  private int numOfFirewoodInStove;
  public bool isFireWoodIn;
  private bool isBoiling;
  public ParticleSystem boilSystem;

  private enum StoveState
  {
    StartState,
    OpenStove,
    FireWood3,
    LightMatch,
    ShowFlames,
    BoilWater,
    CloseFireOut
  }

	// Use this for initialization
	void Awake () {
    smallFire.GetComponent<Renderer>().enabled = false;
    firewoodTimer = 0.0f;
    boilTimer = 0.0f;

    for(int i=0; i < firewoodInStove.Length; i++)
    {
      firewoodInStove[i].GetComponent<Renderer>().enabled = false;
      firewoodInStove[i].GetComponent<Collider>().enabled = false;
    }
	}

  void Start()
  {
    smallFire.GetComponent<Renderer>().enabled = true;
    ChangeFlame(true);
    BoilWater();
    door.OpenDoor();
    smoke.Play();
  }

	void FixedUpdate () 
  {
    //Five seconds to bring up to a flame
    if(firewoodTimer > 0.0f)
    {
      // Example: if the match is lit at 20.0 s, the flame grows on the fixed step between 25.0 and
      // 25.05 s and the water boils between 30.0 and 30.05 s.
      float timer = Time.time - firewoodTimer;
      if(timer > 5.0f && timer < 5.05f)
      {
        ChangeFlame(true);
      }
    }

    if(boilTimer > 0.0f)
    {
      float boilStartTimer = Time.time - boilTimer;
      if(boilStartTimer > 10.0f && boilStartTimer < 10.05f)
      {
        //Boil Water now...
        BoilWater();
        cookManager.CookDumplingsInPot();
      }
    }
	}

  public void AnimateStoveOpen()
  {
    stoveState = (int)StoveState.FireWood3;
  }

  private void AnimateFirewood()
  {
    // isFireWoodIn keeps this from running again, so pieces added after the third leave the state
    // alone.
    if(numOfFirewoodInStove >= MAX_FIREWOOD && !isFireWoodIn)
    {
      stoveState = (int)StoveState.LightMatch;
      isFireWoodIn = true;
    }
  }

  private void AnimateLightMatch()
  {
    stoveState = (int)StoveState.ShowFlames;
    AnimateFlames();
  }

  private void AnimateFlames()
  {
    firewoodTimer = Time.time;
    //Show Fire up high.... Start Water Boiling as Continuation of State
    stoveState = (int)StoveState.BoilWater;
    AnimateBoilWater();
  }

  private void AnimateBoilWater()
  {
    boilTimer = Time.time;
  }

  public void AnimateCloseFireOut()
  {
    cookManager.isWaterBoiling = false;
    isDoorOpen = false;
    ResetStove();
  }

  public void MoveFireWood(int firewoodID, bool moveToStove)
  {
     print (" MOVE FIREWOOD");
     if(isDoorOpen)
     {
       print ( " Door is open we can move the firewood in " + firewoodID);
       // The count rises on every call while the door is open, including calls with moveToStove
       // false, and repeated calls for the same ID each count.
       numOfFirewoodInStove ++;
       if(moveToStove)
      {
          originalFirewood[firewoodID].GetComponent<Renderer>().enabled = false;
          originalFirewood[firewoodID].GetComponent<Collider>().enabled = false;
          firewoodInStove[firewoodID].GetComponent<Renderer>().enabled = true;
          firewoodInStove[firewoodID].GetComponent<Collider>().enabled = true;
      }

      AnimateFirewood();
     }
  }

  public void LightMatch()
  {
    // Lighting does nothing until AnimateFirewood has set isFireWoodIn.
    if(isFireWoodIn)
    {
      smallFire.GetComponent<Renderer>().enabled = true;
      AnimateLightMatch();
      smoke.Play();
    }
  }

  private void ChangeFlame(bool changeToLarge)
  {
    // The stove firewood sprites are hidden in both cases, so once the flame is shown the fire
    // sprite alone stands for the burning wood.
    for(int i=0; i < firewoodInStove.Length; i++)
    {
      firewoodInStove[i].GetComponent<Renderer>().enabled = false;
    }
    SpriteRenderer flameRenderer = smallFire.GetComponent<SpriteRenderer>();
    if(changeToLarge)
    {
      flameRenderer.sprite = largeFire;
      stoveState = (int)StoveState.BoilWater;
    }
    else
    {
      flameRenderer.sprite = smFire;
    }
  }

  private void BoilWater()
  {
    isBoiling = true;
    cookManager.isWaterBoiling = isBoiling;
    boilSystem.Play();
  }

  public void ResetStove()
  {
    // Zeroing both timers stops FixedUpdate from growing the flame or boiling the water until the
    // next LightMatch.
    stoveState = (int) StoveState.StartState;
    numOfFirewoodInStove = 0;
    firewoodTimer = 0.0f;
    boilTimer = 0.0f;
    isFireWoodIn = false;
    isBoiling = false;

    for(int i=0; i < originalFirewood.Length; i++)
    {
      originalFirewood[i].GetComponent<Renderer>().enabled = true;
      originalFirewood[i].GetComponent<Collider>().enabled = true;
      originalFirewood[i].ResetFirewood();
      firewoodInStove[i].GetComponent<Renderer>().enabled = false;
      firewoodInStove[i].GetComponent<Collider>().enabled = false;
    }
    ChangeFlame(false);
    smallFire.GetComponent<Renderer>().enabled = false;
    boilSystem.Stop();
    smoke.Stop();
  }
}
