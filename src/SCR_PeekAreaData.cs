/*
 * A peek area placed beside the main target area on one side. When the camera arrives, it shows
 * itself and, after a short delay, loads its target scene at most once. Awake builds the component
 * chain, and Start sizes the area and places it against the main target's edge. The camera area's
 * enter and exit then drive showing, hiding and the pending load.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SCR_InteractObject))]
[RequireComponent(typeof(TRIGGER_OnDirectEvent))]
[RequireComponent(typeof(BoxCollider2D))]
public class SCR_PeekAreaData : ActionEvent, IFlowData {
    private const float AutoAdvanceDelay = 0.65f;

    public PeekAreaDirection Direction;
    public string TargetLevelName = string.Empty;

    private TRIGGER_OnDirectEvent ActivateSelf;
    private TRIGGER_OnDirectEvent LoadLevel;
    private bool hasTriggered;
    private bool isShowing;
    private Coroutine enterRoutine;

    public FlowType FlowType {
        get {
            return FlowType.Peek;
        }
    }

    public void Awake() {
        // This is read before the second TRIGGER_OnDirectEvent is added below, so it holds the
        // required one.
        ActivateSelf = GetComponent<TRIGGER_OnDirectEvent>();

        if (GetComponent<SCR_CameraTargetArea>() == null) {
            gameObject.AddComponent<SCR_CameraTargetArea>();
        }

        switch (Direction) {
            case PeekAreaDirection.Up: GetComponent<SCR_CameraTargetArea>().VerticalViewLimit = CameraClamp.NeverShowPastMaximum; break;
            case PeekAreaDirection.Down: GetComponent<SCR_CameraTargetArea>().VerticalViewLimit = CameraClamp.NeverShowPastMinimum; break;
            case PeekAreaDirection.Right: GetComponent<SCR_CameraTargetArea>().HorizontalViewLimit = CameraClamp.NeverShowPastMaximum; break;
            case PeekAreaDirection.Left: GetComponent<SCR_CameraTargetArea>().HorizontalViewLimit = CameraClamp.NeverShowPastMinimum; break;
        }

        // A second trigger paired with a scene load action; LoadTargetLevel fires it.
        LoadLevel = gameObject.AddComponent<TRIGGER_OnDirectEvent>();
        var action = gameObject.AddComponent<ACTION_LoadScene>();
        action.SceneName = TargetLevelName;

        //Automatically load directly.
        gameObject.AddComponent<TRIGGER_Empty>();
        var action2 = gameObject.AddComponent<ACTION_DirectEvent>();
        action2.Event = ActivateSelf;
    }

    public void Start() {
        var data = FindObjectOfType<SetupData>();
        // horz holds for Up and Down. Those areas are centred on the main area's x and scaled to
        // its width.
        bool horz = Direction == PeekAreaDirection.Up || Direction == PeekAreaDirection.Down;
        if (horz) {
            var center = data.CameraTargetMain.GetComponent<Collider2D>().bounds.center.x;
            transform.position = new Vector3(center, transform.position.y, transform.position.z);
        } else {
            var center = data.CameraTargetMain.GetComponent<Collider2D>().bounds.center.y;
            transform.position = new Vector3(transform.position.x, center, transform.position.z);
        }
        var origBounds = GetComponent<SCR_CameraTargetArea>().GetComponent<Collider2D>().bounds;
        var main = data.CameraTargetMain.Bounds;

        var scale = 1f;
        if (horz) {
            // A main area 20 wide and a peek area 10 wide give a scale of 2.
            scale = (main.max.x - main.min.x) / (origBounds.max.x - origBounds.min.x);
        } else {
            scale = (main.max.y - main.min.y) / (origBounds.max.y - origBounds.min.y);
        }
        transform.localScale *= scale;

        var position = transform.position;
        switch (Direction) {
            // origBounds was taken before scaling, so its extents are multiplied by scale. With
            // the main top at 5, extent 1 and scale 2, Up lands at y 7, with its lower edge
            // touching the main top.
            case PeekAreaDirection.Up: position.y = main.max.y + origBounds.extents.y * scale; break;
            case PeekAreaDirection.Down: position.y = main.min.y - origBounds.extents.y * scale; break;
            case PeekAreaDirection.Right: position.x = main.max.x + origBounds.extents.x * scale; break;
            case PeekAreaDirection.Left: position.x = main.min.x - origBounds.extents.x * scale; break;
        }
        transform.position = position;

        GetComponent<SCR_CameraTargetArea>().OnEnter = OnEnter;
        GetComponent<SCR_CameraTargetArea>().OnExit = OnExit;

        // Starting in the exit state hides the sprite and collider after the one-second delay.
        OnExit();
    }

    private void OnEnter() {
        isShowing = true;
        GetComponent<SpriteRenderer>().enabled = isShowing;
        GetComponent<BoxCollider2D>().enabled = isShowing;
        // The handle is kept so that leaving within 0.65 seconds cancels the load.
        enterRoutine = StartCoroutine(OnEnterCoroutine());
    }
    IEnumerator OnEnterCoroutine() {
        yield return new WaitForSeconds(AutoAdvanceDelay);
        LoadTargetLevel();
    }
    private void OnExit() {
        isShowing = false;
        if (enterRoutine != null) {
            StopCoroutine(enterRoutine);
            enterRoutine = null;
        }
        StartCoroutine(OnExitDelay());
    }
    IEnumerator OnExitDelay() {
        yield return new WaitForSeconds(1);
        // isShowing is read only when the delay ends, so re-entering within that second keeps the
        // area visible.
        GetComponent<SpriteRenderer>().enabled = isShowing;
        GetComponent<BoxCollider2D>().enabled = isShowing;
    }

    public override void OnEvent() {
        LoadTargetLevel();
    }

    private void LoadTargetLevel() {
        // hasTriggered limits loading to once, and an empty target name never loads.
        if (!hasTriggered && TargetLevelName != string.Empty) {
            hasTriggered = true;
            LoadLevel.ExternalActivate();
        }
    }

    public void Goto() {
        GameObject.FindObjectOfType<CameraManager>().SetTarget(GetComponent<SCR_CameraTargetArea>());
    }
}
