/*
 * Toggles the scene between day and night on each tap and tells every listed lighting object
 * through its TimeOfDayLIstener. The starting value comes from TimeOfDayData, which loads the
 * saved record in OnEnable before this Start reads it. Each tap writes the new value back into
 * that record, so it is saved with it.
 */
using UnityEngine;
using TouchScript.Gestures;

public class TimeOfDay : MonoBehaviour {

  //private local variable
  public TimeOfDayData timeData;
  public GameObject[] lightingObjects;
  public bool dayTime = true;

  // Use this for initialization
  protected virtual void Awake () {
    timeData = GetComponent<TimeOfDayData>();
  }

  protected virtual void Start()
  {
    dayTime = timeData.data.isDayTime;
    ChangeTimeOfDay(dayTime);
  }

  protected virtual void OnEnable() {
    TapGesture tapGesture = GetComponent<TapGesture>();
    if(tapGesture != null)
    {
        tapGesture.Tapped += lightHandler;
    }

  }
  void OnDisable() {
    TapGesture tapGesture = GetComponent<TapGesture>();
    if(tapGesture != null)
    {
      tapGesture.Tapped -= lightHandler;
    }

  }

  protected virtual void lightHandler(object sender, System.EventArgs e) {
    dayTime = !dayTime;
    timeData.data.isDayTime = dayTime;
    timeData.data.timeOfDayChanged = true;
    ChangeTimeOfDay(dayTime);
  }

  public virtual void ChangeTimeOfDay(bool isDay)
  {
     dayTime = isDay;
     // Listeners receive 0 for day and 1 for night.
     int interiorTime = isDay ? 0 : 1;
     
     foreach(var lightObject in lightingObjects)
     {
        // Empty slots in lightingObjects are skipped, and objects without a listener are only
        // logged.
        if(lightObject == null)
        {
          continue;
        }

        TimeOfDayLIstener script = lightObject.GetComponent<TimeOfDayLIstener>();
        if(script != null)
        {
          script.ChangeTime(interiorTime);
        }
        else
        {
          Debug.Log(" time of day listener script is NULL");
        }
     }

     //Update objects to show images and show off
     updateSpecialItems();
  }

  /// <summary>
  /// Called after every change, including the one in Start, so subclasses can update scene-specific
  /// items.
  /// </summary>
  protected virtual void updateSpecialItems()
  {
    //Stubbing this out to be used by individual scnes
  }

  public TimeData GetTimeOfDayData()
  {
    return timeData.data; 
  }
}
