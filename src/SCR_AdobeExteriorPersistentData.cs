using UnityEngine;

public class SCR_AdobeExteriorPersistentData : PersistentData
  {
  public GameObject nightRoofLight;
  public Custom_RandomSelectTextureOn neighbours;
  //Turning on and off lights positioned outside of the door. Lights setup on the outside walls, left and right next to the door.
  public GameObject lightOutOfDoor;
  public GameObject lightOutOfDoorRight;
  
  public override string GetHomeName ()
    {
    return "adobe";
    }
  
  protected override void Save ()
    {
    }
  protected override void Load ()
    {
    }
  
  public override void Update ()
    {
    base.Update ();
    
    if (nightRoofLight != null)
      nightRoofLight.SetActive (IsNight);
    
    if (neighbours != null)
      neighbours.isNight = IsNight;
    
    if (lightOutOfDoor != null && lightOutOfDoorRight != null)
      {
      lightOutOfDoor.SetActive (IsNight);
      lightOutOfDoorRight.SetActive (IsNight);
      }
    }
  }
