/*
 * Turns drags on the panel into list scrolling. Once the touch leaves a dead zone, each drag
 * step's vertical world delta goes to ActionPanel.Scroll. On release, or on OnEvent, the panel
 * snaps through ActionPanel.Release.
 */
using UnityEngine;

// [Attach: Panel parent element]
public class ActionPanelPan : SCR_InteractObject, IAction, IActionTrigger
{
    private const float PanDeadzone = 0.12f;
    public ActionPanel Panel;
    private Vector2 prev;
    private Vector2 initial;

    private bool isMoving = false;
    private bool isActive = false;
    
    public void OnEvent()
    {
        this.Release();
    }

    public override void OnDownInternal(Vector2 screen, Vector2 world)
    {
        base.OnDownInternal(screen, world);
        this.prev = world;
        this.initial = world;
        this.isMoving = false;

        this.isActive = true;
    }

    public override void OnDragInternal(Vector2 screen, Vector2 world)
    {
        base.OnDragInternal(screen, world);
        if (this.isActive)
        {
            if (!this.isMoving)
            {
                // The dead zone is compared against squared distance, so the threshold is about
                // 0.35 world units. Once crossed, movement stays on until the next press.
                if ((world - this.initial).sqrMagnitude > PanDeadzone)
                {
                    this.isMoving = true;
                }
            }

            if (this.isMoving)
            {
                Vector2 diff = world - this.prev;
                Panel.Scroll(diff.y);
                // Updating prev makes each call scroll by the step since the last drag, not by the
                // total drag.
                this.prev = world;
            }
        }
    }

    public override void OnReleaseInternal(Vector2 screen, Vector2 world)
    {
        base.OnReleaseInternal(screen, world);
        Release();
    }

    private void Release()
    {
        // The flag makes Panel.Release run once per press, even when both OnEvent and
        // OnReleaseInternal reach here.
        if (this.isActive)
        {
            this.isActive = false;
            this.Panel.Release();
        }
    }  
}
