/*
 * Forwards a drag start to the SCR_LocalizedLabel on the parent transform.
 */
using UnityEngine;

public class LocalizedLabelPhysics : MonoBehaviour, IOnDragStart
{
    public void OnDragStart()
    {
        this.transform.parent.GetComponent<SCR_LocalizedLabel>().OnDragStart();
    }
}
