/*
 * At start, builds the room's tap behavior from components: a press trigger, and an action
 * spawning HighlighPrefab. It also adds a release trigger and an action loading SceneNameToLoad.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class SCR_RoomHighlight : MonoBehaviour {
	public GameObject HighlighPrefab;
	public string SceneNameToLoad;
	
	public void Start()
	{
		// add on down action
		TRIGGER_OnDown OnDown = this.gameObject.AddComponent<TRIGGER_OnDown>();
		
		// Add spawn highlight prefab
		ACTION_SpawnPrefab Highlight = this.gameObject.AddComponent<ACTION_SpawnPrefab>();
		Highlight.Spawn = HighlighPrefab;
		
		TRIGGER_OnRelease OnRelease = this.gameObject.AddComponent<TRIGGER_OnRelease>();
		
		// Action load scene
		ACTION_LoadScene LoadScene = this.gameObject.AddComponent<ACTION_LoadScene>();
		LoadScene.SceneName = SceneNameToLoad;
		// The scene load waits half a second.
		LoadScene.Delay = 0.5f;
		
	}
}
