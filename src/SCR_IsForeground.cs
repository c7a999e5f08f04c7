/*
 * Marker component holding foreground flags for interactive objects, with no behaviour of its own.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class SCR_IsForeground : MonoBehaviour {
    public bool BlockEvents;
    [Header("Move behind all other 'foreground' objects.")]
    public bool MoveToBack;
}
