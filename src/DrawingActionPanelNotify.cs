/*
 * Records the spawned prefab's name and, when drawingObject has a DrawLineWithMouse, passes that
 * name to its UpdateColor.
 */
using UnityEngine;

public class DrawingActionPanelNotify : SCR_ActionPanelNotify
{
    public GameObject drawingObject;
    public string PrefabName = string.Empty;

    public override void Notify(GameObject spawnPrefab)
    {
        PrefabName = spawnPrefab.name;

        if (drawingObject != null && drawingObject.GetComponent<DrawLineWithMouse>() !=  null)
        {
            drawingObject.GetComponent<DrawLineWithMouse>().UpdateColor(PrefabName);
        }
    }
}
