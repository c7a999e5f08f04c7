/*
 * Action event that copies the source's current toggle index onto every toggle-from-list component
 * in the instance spawned by this object's spawn-prefab action.
 */
using UnityEngine;

public class CUSTOM_CopyCookedState : ActionEvent 
{
    public ACTION_ToggleFromList Source;

    public override void OnEvent()
    {
        ACTION_ToggleFromList[] targets = GetComponent<ACTION_SpawnPrefab>().Instance.GetComponentsInChildren<ACTION_ToggleFromList>();
        targets.ForEach(a => a.SetIndex(Source.GetIndex(), false));
    }
}
