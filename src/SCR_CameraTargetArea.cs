/*
 * Marks a box-shaped camera region. Awake turns its collider into a non-colliding trigger, and
 * Start picks up the first IFlowData component on the object and can build four border objects
 * around the box. The camera side calls ActivateEnter and ActivateExit when it switches areas.
 * Entering raises the optional state event, then the OnEnter callback, then the trigger event that
 * runs the actions below this component; that event only fires when TriggerOnSwitch is set.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SCR_CameraTargetArea : Trigger
{
    private const float BorderThickness = 0.2f;

    internal IFlowData Data;
    public CameraClamp HorizontalViewLimit;
    public CameraClamp VerticalViewLimit;
    internal bool GenerateBorders;

    [Header("Set to trigger actions underneath when the camera transitions to this area.")]
    public bool TriggerOnSwitch;
    internal System.Action OnEnter;
    internal System.Action OnExit;
    public string stateEventName = "";

    public Bounds Bounds
    {
        // Read fresh on every access from the collider's world-space bounds, so it follows any
        // later move or resize of the area.
        get { return GetComponent<Collider2D>().bounds; }
    }

    public override bool SendEventEnabled()
    {
        return TriggerOnSwitch;
    }

    public void Awake()
    {
        GetComponent<Collider2D>().isTrigger = true;
        GetComponent<Collider2D>().gameObject.layer = LayerMask.NameToLayer("NoCollision");
    }

    public void Start()
    {
        foreach (var behaviour in GetComponents<MonoBehaviour>())
        {
            if (behaviour is IFlowData)
            {
                Data = behaviour as IFlowData;
                break;
            }
        }

        // Each border is centred 0.1 outside one edge, which is half of BorderThickness, and spans
        // the full side of the box; for bounds from x=0 to x=10 the left border sits at x=-0.1.
        if (GenerateBorders)
        {
            GameObject border1 = new GameObject("Generated Border Left");
            border1.transform.position = new Vector2(Bounds.min.x - 0.1f, Bounds.center.y);
            border1.AddComponent<SCR_Border>().SetBorderSide(BorderSide.Left);
            border1.transform.localScale = new Vector3(BorderThickness, Bounds.size.y);

            GameObject border2 = new GameObject("Generated Border Right");
            border2.transform.position = new Vector2(Bounds.max.x + 0.1f, Bounds.center.y);
            border2.AddComponent<SCR_Border>().SetBorderSide(BorderSide.Right);
            border2.transform.localScale = new Vector3(BorderThickness, Bounds.size.y);

            GameObject border3 = new GameObject("Generated Border Bottom");
            border3.transform.position = new Vector2(Bounds.center.x, Bounds.min.y - 0.1f);
            border3.AddComponent<SCR_Border>().SetBorderSide(BorderSide.Bottom);
            border3.transform.localScale = new Vector3(Bounds.size.x, BorderThickness);

            GameObject border4 = new GameObject("Generated Border Top");
            border4.transform.position = new Vector2(Bounds.center.x, Bounds.max.y + 0.1f);
            border4.AddComponent<SCR_Border>().SetBorderSide(BorderSide.Top);
            border4.transform.localScale = new Vector3(Bounds.size.x, BorderThickness);
        }
    }

    public void ActivateEnter()
    {
        if (stateEventName.Length > 0) { BrareNexController.stateChangeEvent(stateEventName); }

        if (OnEnter != null)
        {
            OnEnter();
        }

        // Goes through Trigger.SendEvent, which also raises stateChangeName if it is set; the
        // SendEventEnabled override returning TriggerOnSwitch decides whether the actions run.
        SendEvent();
    }

    public void ActivateExit()
    {
        if (OnExit != null)
        {
            OnExit();
        }
    }
}
