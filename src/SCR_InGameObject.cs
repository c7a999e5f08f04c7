/*
 * Turns a rigidbody into a draggable game piece. Pointer input from the base class becomes a force
 * that pulls a body-local grab point toward the pointer, and collision, overlap and drag events
 * are broadcast with SendMessage. Drag, angular drag, layer and gravity come from a list of
 * requests that behaviours add and remove; the list is reapplied in FixedUpdate only after a
 * change, and only while the body is awake. On Start and after each drag release, the object
 * schedules a pass that adds collision-disabling controllers against the bodies it overlaps; that
 * pass runs on the next awake physics step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValroVelStudios.Notification;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class SCR_InGameObject : SCR_InteractObject
{
    private const float StoppedForceSleepDelay = 1.2f;
    /// <summary>
    /// Squared speeds: 4 means 2 units per second for interpolation, and 1 means 1 unit per second
    /// for auto-grab.
    /// </summary>
    private const float sqrEnableInterpolationThreshold = 4;
    private const float DefaultDrag = 0.08f;
    private const float DefaultAngularDrag = 0.75f;
    private const float sqrAutoGrabVelocity = 1;
    /// <summary>
    /// Collider area in local units; below this, resizing while dragging is on unless OnDragResize
    /// forces it.
    /// </summary>
    private const float ResizeAreaThreshold = 8;
    private int Dragging;
    public DragResizeBehaviour OnDragResize;

    private Vector2 OnReleaseForce = new Vector2(0, 3);

    [Header("Receive user input events.")]
    public bool IsMouseInteract = true;

    private Vector2 localGrabPoint;
    internal Vector2 PreviousVelocity;
    internal float PreviousAngularVelocity;
    private float lastMoving;
    private Vector2 PreviousPosition;
    private float PreviousRotation;
    /// <summary>
    /// Set by AddPhysicsData and RemovePhysicsData, and cleared when UpdatePhysicsData applies the
    /// list.
    /// </summary>
    private bool physicsDataDirty;
    private int layerMask;

    /// <summary>
    /// Objects overlapped during the previous drag update, so OnDragOver is sent only on first
    /// contact.
    /// </summary>
    private List<GameObject> lastOverlap = new List<GameObject>();
    private List<PhysicsData> physicsData = new List<PhysicsData>();
    /// <summary>
    /// Holds the objects whose own OnTriggerEnter2D reported overlapping this one; OnDisable uses
    /// it to end those overlaps.
    /// </summary>
    internal List<SCR_InGameObject> Overlapping = new List<SCR_InGameObject>();
    internal ObserveTrigger ObserveTrigger;
    private bool activateOverlapIgnore;

    private bool canActivateOverlapIgnore;
    public bool CanActivateOverlapIgnore { get { return canActivateOverlapIgnore; } }

    private Vector2 centerGrab = new Vector2(-0.02f, 0);
    private bool resizeOnDrag;
    private bool isResizing;


    public override void Awake()
    {
        base.Awake();
        Dragging = LayerMask.NameToLayer("Dragging");

        // Keeps an inspector drag above 0.01 and otherwise uses 0.08.
        GetComponent<Rigidbody2D>().drag = GetComponent<Rigidbody2D>().drag > 0.01f ? GetComponent<Rigidbody2D>().drag : DefaultDrag;
        // An angular drag inside 0.04–0.06, which covers Unity's 0.05 default, is replaced with
        // 0.75; any other value is kept.
        GetComponent<Rigidbody2D>().angularDrag = GetComponent<Rigidbody2D>().angularDrag > 0.06f || GetComponent<Rigidbody2D>().angularDrag < 0.04f ?
            GetComponent<Rigidbody2D>().angularDrag : DefaultAngularDrag;
        // Baseline entry with a null assigner, which always counts, so the resolved drags never
        // fall below these values. Because it comes first, any later layer or gravity entry
        // overrides it.
        AddPhysicsData(null, linear: GetComponent<Rigidbody2D>().drag, angular: GetComponent<Rigidbody2D>().angularDrag, layer: gameObject.layer,
            gravityScale: GetComponent<Rigidbody2D>().gravityScale);
        UpdatePhysicsData();

        // Bit i is set when this layer collides with layer i in the collision matrix; if only
        // layers 0 and 8 collide, the mask is 1 + 256 = 257. It is taken once, with the layer at
        // Awake.
        layerMask = 0;
        for (int i = 0; i < 32; ++i)
        {
            if (!Physics2D.GetIgnoreLayerCollision(gameObject.layer, i))
            {
                layerMask = layerMask | (1 << i);
            }
        }

        // The child is created inactive and parented to this object, and a reference is kept in
        // ObserveTrigger.
        GameObject observeTriggerObject = new GameObject("Observe Trigger (Generated)");
        observeTriggerObject.transform.parent = transform;
        observeTriggerObject.SetActive(false);
        ObserveTrigger = observeTriggerObject.AddComponent<ObserveTrigger>();

        Initialize();
    }

    public void Initialize()
    {
        // Public so that it can be re-run after isKinematic changes. Dynamic bodies get
        // interpolation and continuous detection, and kinematic bodies get neither.
        if (!GetComponent<Rigidbody2D>().isKinematic)
        {
            GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;
            GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        }
        else
        {
            GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.None;
            GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        }

        // Overlap ignoring needs at least one solid collider on this object or its children and a
        // dynamic body; otherwise OverlapIgnore requests are dropped.
        canActivateOverlapIgnore =
            gameObject.GetComponentsSelfChildren<Collider2D>().Exists(a => !a.isTrigger) &&
            !GetComponent<Rigidbody2D>().isKinematic;
    }

    public override void Start()
    {
        base.Start();

        // Area of the local collider shape: a 2×3 box gives 6, which is under 8, so the object
        // resizes; a circle of radius 2 gives about 12.6, so it does not. Other collider types
        // leave 0 and therefore resize.
        float drag = 0;

        if (GetComponent<Collider2D>() is BoxCollider2D)
        {
            drag = GetComponent<BoxCollider2D>().size.x * GetComponent<BoxCollider2D>().size.y;
        }
        else if (GetComponent<Collider2D>() is CircleCollider2D)
        {
            drag = GetComponent<CircleCollider2D>().radius;
            drag *= drag;
            drag *= Mathf.PI;
        }

        resizeOnDrag = drag < ResizeAreaThreshold;

        if (OnDragResize == DragResizeBehaviour.On)
        {
            resizeOnDrag = true;
        }
        else if (OnDragResize == DragResizeBehaviour.Off)
        {
            resizeOnDrag = false;
        }

        // Only schedules the pass; it runs in the first FixedUpdate where the body is awake.
        OverlapIgnore();
    }

    public virtual void FixedUpdate()
    {
        // A sleeping body skips all of this, including pending physics data and overlap passes;
        // ForceRefresh wakes the body and applies both at once.
        if (!GetComponent<Rigidbody2D>().IsSleeping())
        {
            PreviousVelocity = GetComponent<Rigidbody2D>().velocity;
            PreviousAngularVelocity = GetComponent<Rigidbody2D>().angularVelocity;

            UpdateOverlapIgnore();
            UpdatePhysicsData();

            if (IsMoving())
            {
                lastMoving = Time.fixedTime;
            }

            // Stored after IsMoving so that the next step compares against this step's pose.
            PreviousPosition = GetComponent<Rigidbody2D>().position;
            PreviousRotation = GetComponent<Rigidbody2D>().rotation;
        }
    }

    public void ForceRefresh()
    {
        ForceWakeUp();
        UpdatePhysicsData();
        UpdateOverlapIgnore();
    }

    private bool IsMoving()
    {
        // Thresholds scale with the step: with a fixedDeltaTime of 0.02, the body must move more
        // than sqrt(0.0004) = 0.02 units, or turn more than 0.06 degrees, since the last step.
        return
            ((GetComponent<Rigidbody2D>().position - PreviousPosition).sqrMagnitude > 0.02f * Time.fixedDeltaTime ||
            Mathf.Abs(GetComponent<Rigidbody2D>().rotation - PreviousRotation) > 3f * Time.fixedDeltaTime);
    }

    public bool IsForceSleep()
    {
        // True when the body sleeps, or when it has not moved for over 1.2 seconds while it is not
        // on the Dragging layer.
        return GetComponent<Rigidbody2D>().IsSleeping() || 
            (Time.fixedTime - lastMoving > StoppedForceSleepDelay && gameObject.layer != Dragging);
    }

    public void ForceWakeUp()
    {
        GetComponent<Rigidbody2D>().WakeUp();
        lastMoving = Time.fixedTime;
    }

    private void UpdateInterpolationSettings()
    {
        // Interpolates only above a speed of 2 units per second and writes the setting only when
        // it changes.
        RigidbodyInterpolation2D expectedInterpolation = GetComponent<Rigidbody2D>().velocity.sqrMagnitude > sqrEnableInterpolationThreshold ?
            RigidbodyInterpolation2D.Interpolate : RigidbodyInterpolation2D.None;

        if (GetComponent<Rigidbody2D>().interpolation != expectedInterpolation)
        {
            GetComponent<Rigidbody2D>().interpolation = expectedInterpolation;
        }
    }

    private void UpdatePhysicsData()
    {
        if (physicsDataDirty)
        {
            physicsDataDirty = false;

            float linear = 0;
            float angular = 0;
            int? layer = null;
            float? gravity = null;

            foreach (var data in physicsData)
            {
                // Entries from a disabled assigner are ignored but kept, so they apply again once
                // the assigner is enabled and the list is next recomputed.
                if (data.Assigner == null || data.Assigner.enabled)
                {
                    if (data.Linear != null)
                    {
                        // The highest requested drag wins among the active entries.
                        linear = Mathf.Max(linear, data.Linear.Value);
                    }

                    if (data.Angular != null)
                    {
                        angular = Mathf.Max(angular, data.Angular.Value);
                    }

                    if (data.Layer != null)
                    {
                        // For layer and gravity, the last active entry in list order wins.
                        layer = data.Layer.Value;
                    }

                    if (data.GravityScale != null)
                    {
                        gravity = data.GravityScale.Value;
                    }
                }
            }

            // Drag is left untouched on kinematic bodies.
            if (!GetComponent<Rigidbody2D>().isKinematic)
            {
                GetComponent<Rigidbody2D>().drag = linear;
                GetComponent<Rigidbody2D>().angularDrag = angular;
            }

            if (layer != null)
            {
                if (gameObject.layer != layer || layer == null)
                {
                    gameObject.SetLayerRecursively(layer.Value);
                }
            }

            if (gravity != null)
            {
                GetComponent<Rigidbody2D>().gravityScale = gravity.Value;
            }
        }
    }

    private void UpdateOverlapIgnore()
    {
        // A one-shot request: clearing the flag first gives one pass per request, and waking
        // resets the idle timer as well.
        if (activateOverlapIgnore)
        {
            activateOverlapIgnore = false;
            OverlapIgnoreInternal();
            ForceWakeUp();
        }
    }

    public void OverlapIgnore()
    {
        if (canActivateOverlapIgnore)
        {
            activateOverlapIgnore = true;
        }
    }

    /// <summary>
    /// A null argument leaves that property to the other entries. An assigner may add several
    /// entries, and RemovePhysicsData drops all of them together.
    /// </summary>
    public void AddPhysicsData(Behaviour assigner, float? linear = null, float? angular = null, int? layer = null, float? gravityScale = null)
    {
        PhysicsData data = new PhysicsData(assigner, linear, angular, layer, gravityScale);
        physicsData.Add(data);
        physicsDataDirty = true;
    }

    public void RemovePhysicsData(Behaviour assigner)
    {
        physicsData.RemoveAll(a => a.Assigner == assigner);
        physicsDataDirty = true;
    }

    public void OnCollisionStay2D(Collision2D coll)
    {
        AudioManager.Instance.OnCollision(this, coll);
    }

    protected void CollisionEnter(Collision2D coll)
    {
        SCR_InGameObject ingame = coll.gameObject.GetComponent<SCR_InGameObject>();

        if (ingame != null)
        {
            // OnCollide is sent only for collisions with another SCR_InGameObject.
            gameObject.SendMessage("OnCollide", new CollisionData(ingame, coll), SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        CollisionEnter(coll);
        AudioManager.Instance.OnCollision(this, coll);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        SCR_InGameObject ingame = other.GetComponent<SCR_InGameObject>();
        // Records this object in the other object's Overlapping list rather than its own, and the
        // Contains check skips duplicates.
        if (ingame != null && !ingame.Overlapping.Contains(this))
        {
            ingame.Overlapping.Add(this);
            gameObject.SendMessage("OnPhysicsOverlapStart", ingame, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        SCR_InGameObject ingame = other.GetComponent<SCR_InGameObject>();
        if (ingame != null && ingame.Overlapping.Contains(this))
        {
            ingame.Overlapping.Remove(this);
            gameObject.SendMessage("OnPhysicsOverlapEnd", ingame, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ForceOverlapEnd(SCR_InGameObject ingame)
    {
        gameObject.SendMessage("OnPhysicsOverlapEnd", ingame, SendMessageOptions.DontRequireReceiver);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Each object that registered an overlap with this one gets OnPhysicsOverlapEnd with this
        // as the argument, which mirrors the OnPhysicsOverlapStart it received.
        foreach (var ingame in Overlapping)
        {
            if (ingame != null)
            {
                ingame.ForceOverlapEnd(this);
            }
        }

        Overlapping.Clear();
    }

    public override void OnDownInternal(Vector2 screen, Vector2 world)
    {
        base.OnDownInternal(screen, world);

        if (IsMouseInteract)
        {
            // Stored in body-local space, so the grab point turns and moves with the body.
            localGrabPoint = GetComponent<Rigidbody2D>().GetPoint(world);
        }
    }

    public void ForceDragAndGrabCenter()
    {
        // Grabs near the body's local origin instead of the pointer position.
        localGrabPoint = centerGrab;
        DragBegin();
    }   

    public void DragResize(float initialScale)
    {
        StartCoroutine(DragResizeInternal(initialScale));
    }

    /// <summary>
    /// Works only when resizing is enabled and no resize is already running. The scale lerps from
    /// original × initialScale toward 1.5 × original, at 9 per second (about 0.11 s), and snaps
    /// back when dragging ends.
    /// </summary>
    IEnumerator DragResizeInternal(float initialScale)
    {
        if (resizeOnDrag && !isResizing)
        {
            isResizing = true;
            Vector3 originalSize = transform.localScale;
            Vector3 scaleSize = transform.localScale * 1.5f;

            float t = 0;
            // Depends on isDragging already being true, so DragBegin must set it before this
            // coroutine starts.
            while (isDragging)
            {
                t += (Time.deltaTime * 9f);
                if (t > 1)
                {
                    t = 1;
                }
                else
                {
                    transform.localScale = Vector3.Lerp(originalSize * initialScale, scaleSize, t);
                }

                yield return new WaitForEndOfFrame();
            }

            transform.localScale = originalSize;
            isResizing = false;
        }

        yield return null;
    }

    protected override void DragBegin()
    {
        // The base call sets isDragging, which the resize loop below needs.
        base.DragBegin();

        ForceWakeUp();

        SCR_CustomDraggingData custom = GetComponent<SCR_CustomDraggingData>();
        float customLinear = custom == null ? SCR_CustomDraggingData.DefaultLinearDrag : custom.LinearDrag;
        float customAngular = custom == null ? SCR_CustomDraggingData.DefaultAngularDrag : custom.AngularDrag;
        // An empty LayerOverride falls back to the Dragging layer.
        int customLayer = custom == null || custom.LayerOverride == string.Empty ? Dragging : LayerMask.NameToLayer(custom.LayerOverride);
        // Added with this object as the assigner, so OnReleaseInternal removes exactly these
        // entries.
        AddPhysicsData(this, linear: customLinear, angular: customAngular, layer: customLayer);
        
        Vector2 processedGrabPoint = SCR_CustomDraggingData.ProcessGrabPoint(custom, GetComponent<Rigidbody2D>().centerOfMass, localGrabPoint);

        // The trail is placed at the processed grab point and parented so that it follows the
        // body.
        GameObject moveTrail = Instantiate(Resources.Load("Prefab_MovementTrail")) as GameObject;
        moveTrail.transform.parent = transform;
        moveTrail.transform.position = GetComponent<Rigidbody2D>().GetRelativePoint(processedGrabPoint);
        moveTrail.transform.localRotation = Quaternion.identity;

        SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);

        // StartCoroutine requires an active object, so inactive objects skip the resize.
        if(gameObject.activeInHierarchy)
        {
            StartCoroutine(DragResizeInternal(1f));
        }
    }

    public override void OnDragInternal(Vector2 screen, Vector2 world)
    {
        base.OnDragInternal(screen, world);

        if (IsMouseInteract)
        {
            // The pointer target is shifted by a per-object offset or by the shared default.
            if (GetComponent<DATA_DraggingOffset>() != null)
            {
                world += GetComponent<DATA_DraggingOffset>().Offset;
            }
            else
            {
                world += DATA_DraggingOffset.DefaultOffset;
            }

            SCR_CustomDraggingData custom = GetComponent<SCR_CustomDraggingData>();
            Vector2 processedGrabPoint = SCR_CustomDraggingData.ProcessGrabPoint(custom,
                GetComponent<Rigidbody2D>().centerOfMass,
                localGrabPoint);

            Vector2 worldGrabPoint = GetComponent<Rigidbody2D>().GetRelativePoint(processedGrabPoint);
            
            if (!isDragging)
            {
                // An undragged body whose grab point moves faster than 1 unit per second under a
                // held pointer starts dragging by itself.
                if (GetComponent<Rigidbody2D>().GetRelativePointVelocity(processedGrabPoint).sqrMagnitude >
                    sqrAutoGrabVelocity)
                {
                    DragBegin();
                }
            }

            if (isDragging)
            {
                float customInteract = custom == null ? SCR_CustomDraggingData.DefaultInteractScalar : custom.InteractScalar;
                // The mass factor is capped at 1: with a mass of 0.5, a target 1 unit right and a
                // scalar S, the force is 0.5·S to the right, and heavier bodies get the same force
                // as mass 1.
                float customMass = GetComponent<Rigidbody2D>().mass < 1 ? GetComponent<Rigidbody2D>().mass : 1;
                Vector2 force = (world - worldGrabPoint) * customInteract * customMass;
                GetComponent<Rigidbody2D>().AddForceAtPosition(force, worldGrabPoint, ForceMode2D.Force);
            }

            // Runs even when not dragging. Objects newly overlapping get OnDragOver in both
            // directions, and lastOverlap is replaced with this update's set.
            List<GameObject> overlap = new List<GameObject>();
            int count;
            var overlapArray = OverlapGlobals.GetOverlapArea(GetComponent<Collider2D>(), -1, out count);
            for (int i = 0; i < count; ++i)
            {
                var coll = overlapArray[i];
                if (coll.GetComponent<SCR_InGameObject>() != null && coll != GetComponent<Collider2D>())
                {
                    if (!lastOverlap.Contains(coll.gameObject))
                    {
                        coll.gameObject.SendMessage("OnDragOver", this, SendMessageOptions.DontRequireReceiver);
                        gameObject.SendMessage("OnDragOver", coll.GetComponent<SCR_InGameObject>(), SendMessageOptions.DontRequireReceiver);
                    }
                    overlap.Add(coll.gameObject);
                }
            }
            lastOverlap = overlap;
        }
    }

    public override void OnReleaseInternal(Vector2 screen, Vector2 world)
    {
        base.OnReleaseInternal(screen, world);

        if (IsMouseInteract)
        {
            if (isDragging)
            {
                RemovePhysicsData(this);
                OverlapIgnore();

                // SendMessage runs receivers at once, but the list they get is cleared a few lines
                // below, so a stored reference ends up empty.
                gameObject.SendMessage("OnDragEnd", lastOverlap, SendMessageOptions.DontRequireReceiver);

                isDragging = false;
                // Upward impulse scaled by mass clamped to 0–1: a mass of 2 gives (0, 3) and a
                // mass of 0.5 gives (0, 1.5).
                GetComponent<Rigidbody2D>().AddForce(OnReleaseForce * Mathf.Clamp01(GetComponent<Rigidbody2D>().mass), ForceMode2D.Impulse);
            }

            localGrabPoint = Vector2.zero;
            lastOverlap.Clear();
        }
    }

    void OverlapIgnoreInternal()
    {
        OverlapIgnoreGeneric(this, layerMask);
    }

    /// <summary>
    /// Collects each distinct rigidbody behind the overlapping colliders, skipping borders and this
    /// object's own collider. It then adds one DisableCollisionController per SCR_InGameObject body
    /// that CanCreate allows.
    /// </summary>
    static void OverlapIgnoreGeneric(SCR_InGameObject ingame, int layerMask)
    {
        List<Rigidbody2D> attachedBodies = new List<Rigidbody2D>();
        int count;
        var overlapArray = OverlapGlobals.GetOverlapAreaIgnoreTriggers(ingame.GetComponent<Collider2D>(), layerMask, out count);

        for (int i = 0; i < count; ++i)
        {
            var coll = overlapArray[i];
            if (coll.GetComponent<SCR_Border>() == null && coll != ingame.GetComponent<Collider2D>() && coll.attachedRigidbody != null && !attachedBodies.Contains(coll.attachedRigidbody))
            {
                attachedBodies.Add(coll.attachedRigidbody);
            }
        }

        foreach (var body in attachedBodies)
        {
            var other = body.GetComponent<SCR_InGameObject>();
            if (other != null && DisableCollisionController.CanCreate(ingame, other))
            {
                var controller = ingame.GetComponent<Collider2D>().gameObject.AddComponent<DisableCollisionController>();
                controller.Initialize(other);
            }
        }
    }
}
