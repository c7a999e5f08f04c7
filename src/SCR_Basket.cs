/*
 * At Start, builds a child trigger box sized to Size and placed at Center, and gives it an
 * SCR_PhysicsContainer, so bodies resting in the area ride along while the basket is dragged. When
 * the drag ends, it tells that container to release them.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
[RequireComponent(typeof(PolygonCollider2D))]
public class SCR_Basket : MonoBehaviour, IOnDragEnd
{
    [Header("Anything touching area will drag with the basket.")]
    [Header("Make PolygonCollider2D with a 'U' shape.")]
    public Vector2 Center = Vector2.zero;
    public Vector2 Size = Vector2.one;

    public void Start()
    {
        var holder = new GameObject();
        holder.name = "Physics Container (Generated)";
        holder.transform.SetParent(transform, false);
        // The added collider keeps its default size, so this scale is what sets the box's
        // dimensions.
        holder.transform.localScale = new Vector3(Size.x, Size.y, 1);
        holder.transform.localPosition = Center;
        holder.AddComponent<BoxCollider2D>();
        holder.AddComponent<SCR_PhysicsContainer>();
    }

    public void OnDragEnd(List<GameObject> overlap)
    {
        GetComponentInChildren<SCR_PhysicsContainer>().DragEnd();
    }
}
