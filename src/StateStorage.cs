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
    // data, keeping the name, which a new record (nothing saved yet) lacks.
    string savedDataName = data.nameOfData + data.dayState;
    string nameOfData = data.nameOfData;
	data = StateStorage.LoadData<TimeData>(savedDataName);
	data.nameOfData = nameOfData;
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

// Keeps records by key, serialised as XML, one PlayerPrefs string per key; CommitData writes PlayerPrefs
// to disk. LoadData gives a fresh copy: the stored record, else a new T. A cleared key is kept as an
// empty record, so it reads as none. Fields that refer to scene objects (UnityEngine.Object, or arrays
// of them) are not stored: such a reference would not survive a restart.
public static class StateStorage
{
    private static readonly System.Collections.Generic.Dictionary<Type, XmlSerializer> serializers =
        new System.Collections.Generic.Dictionary<Type, XmlSerializer>();

    public static T LoadData<T>(string key) where T : new()
    {
        string xml = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(xml))
        {
            return new T();
        }

        try
        {
            using (System.IO.StringReader reader = new System.IO.StringReader(xml))
            {
                return (T)GetSerializer(typeof(T)).Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("StateStorage: could not read \"" + key + "\": " + e.Message);
            return new T();
        }
    }

    public static void SaveData<T>(string key, T data)
    {
        if (data == null)
        {
            ClearData(key);
            return;
        }

        using (System.IO.StringWriter writer = new System.IO.StringWriter())
        {
            GetSerializer(typeof(T)).Serialize(writer, data);
            PlayerPrefs.SetString(key, writer.ToString());
        }
    }

    public static void CommitData()
    {
        PlayerPrefs.Save();
    }

    public static void ClearData(string key)
    {
        PlayerPrefs.SetString(key, string.Empty);
    }

    private static XmlSerializer GetSerializer(Type type)
    {
        XmlSerializer serializer;
        if (!serializers.TryGetValue(type, out serializer))
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                Type fieldType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                if (typeof(UnityEngine.Object).IsAssignableFrom(fieldType))
                {
                    overrides.Add(type, field.Name, new XmlAttributes { XmlIgnore = true });
                }
            }
            serializer = new XmlSerializer(type, overrides);
            serializers.Add(type, serializer);
        }
        return serializer;
    }
}
