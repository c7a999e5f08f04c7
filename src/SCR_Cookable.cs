/*
 * In Awake, adds cooking components: a spawn trigger with a CookingParticles child spawner, a
 * maximum-number trigger of 3 for a group named after the object, a fade-out action, and a timed
 * overlap with areas named CookingArea at 3 and 6 seconds that toggles through the raw, cooked and
 * burnt graphics.
 */
using UnityEngine;

public class SCR_Cookable : SCR_InGameObject
{
    public GameObject RawGraphic;
    public GameObject CookedGraphic;
    public GameObject BurntGraphic;

    protected TRIGGER_OnOverlapPhysicsDuration OverlapDuration;
    protected ACTION_ToggleFromList ToggleFromList;

    public override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<TRIGGER_OnSpawn>();

        var e = gameObject.AddComponent<ACTION_SpawnPrefab>();
        e.Spawn = Resources.Load("CookingParticles") as GameObject;
        e.AsChild = true;

        var w = gameObject.AddComponent<TRIGGER_MaximumNumber>();
        w.MaximumNumber = 3;
        // Read in Awake, before Start appends Cookable, so the group uses the unmodified name.
        w.GroupName = name;
        gameObject.AddComponent<ACTION_FadeOut>();
        OverlapDuration = gameObject.AddComponent<TRIGGER_OnOverlapPhysicsDuration>();
        OverlapDuration.Duration = new float[] { 3f, 6f };
        OverlapDuration.FilterByName = "CookingArea";
        ToggleFromList = gameObject.AddComponent<ACTION_ToggleFromList>();
        ToggleFromList.Target = new GameObject[] { RawGraphic, CookedGraphic, BurntGraphic };
    }

    public override void Start()
    {
        base.Start();
        name += "Cookable";
    }
}
