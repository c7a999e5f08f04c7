/*
 * Joins a cord segment to its TRIGGER_HangingCord owner. Its event forwards to the owner's
 * ExternalActivate, and Initialize attaches the top spring to a body, setting the anchor to this
 * object's current position expressed in that body's local space.
 */
using UnityEngine;

public class HangingCordController : ActionEvent
{
    public TRIGGER_HangingCord Parent;
    public SpringJoint2D TopLink;

    public override void OnEvent()
    {
        Parent.ExternalActivate();
    }

    public void Initialize(TRIGGER_HangingCord parent, Rigidbody2D attachTo)
    {
        Parent = parent;
        TopLink.connectedBody = attachTo;
        TopLink.connectedAnchor = attachTo.transform.worldToLocalMatrix.MultiplyPoint(transform.position);
    }
}
