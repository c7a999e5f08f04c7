/*
 * Registers under the home name yemen. Load shows stainedGlass during the day and hides it at
 * night, and nothing is saved.
 */
using UnityEngine;

public class SCR_YemeniTowerMafrajPersistentData : PersistentData {

    public GameObject stainedGlass;

    public override string GetHomeName () {
        return "yemen";
    }

    protected override void Save () {
    }

    protected override void Load ()
    {
        //initialize all pieces of persistant data
        if (IsDay)
        {
            stainedGlass.SetActive(true);
        }
        else
        {
            stainedGlass.SetActive(false);
        }
    }
}
