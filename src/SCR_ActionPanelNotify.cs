/*
 * Abstract hook whose subclasses receive a spawn prefab through Notify.
 */
using UnityEngine;

public abstract class SCR_ActionPanelNotify : MonoBehaviour {
    public abstract void Notify(GameObject spawnPrefab);
}
