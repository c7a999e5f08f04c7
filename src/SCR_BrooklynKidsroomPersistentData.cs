using UnityEngine;
using System.Xml.Serialization;

public class SCR_BrooklynKidsroomPersistentData : PersistentData
{ 
    public override string GetHomeName()
    {
        return "brooklyn"; // this function must be overridden with the name of your home
    }


    protected override void Save()
    {
        //no objects that need saving
    }

    protected override void Load()
    {
        //no objects that need saving
    }
}
