/*
 * Each event flips the box collider between a solid collider and a trigger.
 */
using UnityEngine;

public class CUSTOM_ColliderToTrigger : ActionEvent
{
    public BoxCollider2D box;

    public override void OnEvent()
    {
        box.isTrigger = !box.isTrigger;
    }
}
