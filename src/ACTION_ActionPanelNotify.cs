using UnityEngine;

// [Attach: ActionPanelElement]
// This script notifies every SCR_ActionPanelNotify in the scene with the spawn object of this ActionPanelElement.
[RequireComponent(typeof(ActionPanelElement))]
public class ACTION_ActionPanelNotify : ActionEvent
{
    public ACTION_ActionPanelNotify()
    {
    }

    public override void OnEvent()
    {
        SCR_ActionPanelNotify[] notify = FindObjectsOfType<SCR_ActionPanelNotify>();
        foreach (var n in notify)
        {
            n.Notify(this.GetComponent<ActionPanelElement>().GetSpawnPrefab());
        }
    }
}
