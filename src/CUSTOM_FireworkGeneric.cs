/*
 * On Awake, gives its object a direct-event trigger and a prefab-spawn action, with one firework
 * prefab chosen at random per instance. Each time a drag ends, it fires that trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_FireworkGeneric : MonoBehaviour, IOnDragEnd
{
    public GameObject[] FireworkPrefabs;
    private TRIGGER_OnDirectEvent ClickEvent;
    private ACTION_SpawnPrefab SpawnPrefabAction;

    public void Awake()
    {
        this.ClickEvent = this.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
        this.SpawnPrefabAction = this.gameObject.AddComponent<ACTION_SpawnPrefab>();
        // The prefab is chosen only once, so every later drag of this instance spawns the same
        // firework.
        GameObject randomFirework = FireworkPrefabs.RandomlySelectValue();
        this.SpawnPrefabAction.Spawn = randomFirework;
        this.SpawnPrefabAction.SetRotation = false;
    }

    public void OnDragEnd(List<GameObject> overlap) {
        this.ClickEvent.ExternalActivate();
    }
}
