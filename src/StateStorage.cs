/*
 * Holds the serializable records written through StateStorage: the dumpling cooking snapshot under
 * "GerCooking", the room record under "RoomState", and the day/night settings kept by the
 * TimeOfDayData component. TimeOfDayData names its record after the loaded scene and loads it in
 * OnEnable. It writes and commits the record whenever it is disabled, paused, or the application
 * quits.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[Serializable]
public class GerCookingData
{
  public int currentState = 0;
  public Dumpling[] dumplings;
  public MeatBowl meatBowl;
  
  void OnDisable ()
	  {
	         Save();
	  }
	  
	  void OnApplicationPause ()
	  {
	  
	  Save();
	  }
	  
	  void OnApplicationQuit ()
	  {
	  
	  Save();
	  }
	  
  public void Save()
  {

    StateStorage.SaveData<GerCookingData>("GerCooking", this);
  }
}

[Serializable]
public class TimeData
{
  public string nameOfData;
  public string dayState = "TimeOfDayState";
  
  public bool timeOfDayChanged;
  public bool interiorLightOn = true;
  public bool tentTopOn = true;
  public bool isDayTime = true;
}

public class TimeOfDayData: MonoBehaviour
{

  public TimeData data;
  private string brooklyn = "Brooklyn";
  private string ger = "Ger";
  private string yemen = "Yemen";
  private string guatemala = "Guatemala";

  //cannot have a custom constructor for a monobehavior
  void Awake()
  {
    // Substrings are matched in this order, so a scene name containing both "Ger" and "Guatemala"
    // resolves to Ger, and a name with none of them leaves nameOfData unchanged.
    string sceneName = Application.loadedLevelName;

	if(sceneName.Contains(brooklyn))
	{
	   data.nameOfData = brooklyn;
	   
	} else if(sceneName.Contains(ger))
	{
	   data.nameOfData = ger;
	   
	}
	else if(sceneName.Contains(yemen))
	{
	   data.nameOfData = yemen;
	   
	}
	else if(sceneName.Contains(guatemala))
	{
	   data.nameOfData = guatemala;
	}
  }
	
  void OnEnable ()
  {

    // Awake runs before OnEnable on the same component, so the key is already scene-specific, for
    // example "Ger" + "TimeOfDayState" gives "GerTimeOfDayState". The loaded object then replaces
    // data entirely.
    string savedDataName = data.nameOfData + data.dayState;
	data = StateStorage.LoadData<TimeData>(savedDataName);
  }
  
  void OnDisable ()
  {
         Save();
  }
  
  void OnApplicationPause ()
  {
  
  Save();
  }
  
  void OnApplicationQuit ()
  {
  
  Save();
  }
  
  public void Save()
  {
    string savedDataName = data.nameOfData + data.dayState;
    StateStorage.SaveData<TimeData>(savedDataName, this.data);
    
    StateStorage.CommitData();
  }

   public void ClearData()
  {
     string savedDataName = data.nameOfData + data.dayState;
    StateStorage.ClearData(savedDataName);
  }
}

[Serializable]
public class HomeData
{
  public bool saveData;
  public int room;

  void OnDisable ()
  {
    Save();
  }

  void OnApplicationPause ()
  {
    Save();
  }

  void OnApplicationQuit ()
  {
    Save();
  }

  public void Save()
  {
    // room is always saved as 0.
    room = 0;
    StateStorage.SaveData<HomeData>("RoomState", this);
  }
}
