/*
 * Returns "adobe" as its home name and overrides Save and Load to do nothing.
 */
using UnityEngine;

public class SCR_AdobeKitchenPersistentData : PersistentData
  {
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
  }
