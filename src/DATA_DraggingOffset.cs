/*
 * Holds a per-object dragging offset beside a shared static default offset.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class DATA_DraggingOffset : MonoBehaviour 
{
	public static readonly Vector2 DefaultOffset = new Vector2(0f, 0.15f);
	public Vector2 Offset = new Vector2(0f, 2.5f);
}
