/*
 * Serializable settings for a fillable object: the name of the object that fills it, a global
 * event name raised on filling, and a child graphic.
 */
using UnityEngine;

[System.Serializable]
public class FillableData
{
    [Header("Name of the object which fills this one")]
    [Tooltip("The name of the object which fills this one (ie. PitcherFull)")]
    public string FillObjectName;

    [Tooltip("A global event fired when this object is filled")]
    public string OnFillGlobalEvent;

    [Tooltip("This should be a child game object")]
    public GameObject Graphic;
}
