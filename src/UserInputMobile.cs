/*
 * Wraps one Unity touch, tracked by finger ID, as a UserInput. Every LateUpdate re-reads the
 * touch, and the component destroys itself when the real touch ends or is cancelled. A touch that
 * falls over a UI element is flagged cancelled, so from then on phase reports Canceled while
 * position keeps following the finger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UserInputMobile : UserInput
{
    Touch touch;
    int initFingerID;
    protected bool isCancelled;

    public void Initialize(int _fingerID)
    {
        this.initFingerID = _fingerID;
        touch = Input.touches.Find(a => a.fingerId == initFingerID);
    }

    public virtual void Update()
    {
        // Once set, the flag is never cleared, so a touch that crosses UI stays cancelled for its
        // lifetime.
        if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(initFingerID))
            isCancelled = true;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();

        touch = Input.touches.Find(a => a.fingerId == initFingerID);

        // Self-destruction depends only on the raw touch phase, not on the UI cancel flag.
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            Destroy(this);
        }
    }

    public override Vector2 deltaPosition { get { return this.touch.deltaPosition; } }
    public override float deltaTime { get { return this.touch.deltaTime; } }
    public override int fingerId { get { return this.touch.fingerId; } }
    public override TouchPhase phase { get { return (isCancelled) ? TouchPhase.Canceled : this.touch.phase; } }
    public override Vector2 position { get { return this.touch.position; } }
    public override Vector2 rawPosition { get { return this.touch.rawPosition; } }
    public override int tapCount { get { return this.touch.tapCount; } }
}
