using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ActionPanelDataInternal
{
    public Sprite Preview;
    public GameObject Spawn;
}

// [Attach: Panel Element Prefab, Resources Prefab_ActionPanelElement]
// Part of the action panel, this object manages a sprite (for a button) and a child object that controls where the
// sprite will spawn in the scene. Use when a panel element requires a spawn and drag.
[RequireComponent(typeof(SCR_InteractObject))]
public class ActionPanelElement : ActionEvent
{
    [Header("Any ACTION_SpawnAndDrag will have it's Spawn automatically set.")]
    public SpriteRenderer Sprite;

    internal SCR_ActionPanelData Data = null;
    private ActionPanelDataInternal spawnData = null;

	public void Start ()
	{
        if (this.GetComponent<ACTION_SpawnAndDrag>() != null)
        {
            this.GetComponent<ACTION_SpawnAndDrag>().SpawnOverride = () => this.spawnData.Spawn;
        }
	}

    public GameObject GetSpawnPrefab()
    {
        return this.spawnData.Spawn;
    }

    public void SetSpawnPrefab(ActionPanelDataInternal spawnPrefab)
    {
        this.spawnData = spawnPrefab;
    }

    public override void OnEvent()
    {
        ACTION_GlobalEvent.SendGlobalEvent("actionPanelElementSpawn");
        this.Data.ExternalActivate();

        var dict = new Dictionary<string, object>() {
            { "Object", this.Sprite.GetComponent<SpriteRenderer>().sprite.name }
        };

        Amplitude.Instance.logEvent("Tap Action Panel " + Application.loadedLevelName, dict);
    }
}
