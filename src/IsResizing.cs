/*
 * Stores a body's scale from before the drag, for later restoration.
 */
using UnityEngine;

public class IsResizing : MonoBehaviour
{
    public Vector3 Original;
}
