/*
 * Registers under the home name yemen, with empty Save and Load. Update only defers to the base.
 */
using UnityEngine;

public class SCR_YemeniTowerKitchenPersistentData : PersistentData
{

    public override string GetHomeName()
    {
        return "yemen";
    }

    protected override void Save()
    {
    }


    protected override void Load()
    {
    }



    public override void Update()
    {
        base.Update();
    }
}
