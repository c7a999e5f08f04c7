/*
 * Fires once per press on a leftward drag beyond Offset.
 */
using UnityEngine;

public class TRIGGER_DragHorizontal : SCR_InteractObject, IActionTrigger, ITrigger {
    public float Offset = -3f;

    private Vector2 initial;
    private bool isActive;

    public override void OnDownInternal(Vector2 screen, Vector2 world) {
        base.OnDownInternal(screen, world);

        initial = world;
        isActive = true;
    }
    public override void OnDragInternal(Vector2 screen, Vector2 world) {
        if (isActive) {
            // With Offset -3, pressing at x 5 and dragging to x 1.9 gives -3.1 and fires. The flag
            // then stays off until the next press.
            if ((world - initial).x < Offset) {
                isActive = false;
                this.SendEvent();
            }
        }
    }
}
