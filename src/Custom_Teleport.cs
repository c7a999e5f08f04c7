/*
 * On collision, moves the colliding object's parent by Offset when the parent's name contains Car,
 * shifting the whole car rather than the part that touched.
 */
using GlobalsExtensions;
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class Custom_Teleport : MonoBehaviour, IOnCollide
{
    public Vector2 Offset;

    public void OnCollide(CollisionData data) {
        if (data.GameObject.transform.parent != null && data.GameObject.transform.parent.name.Contains("Car")) {
            data.GameObject.transform.parent.position += (Vector3)this.Offset;
        }
    }
}
