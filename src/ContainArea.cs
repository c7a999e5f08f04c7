/*
 * DisableCollisionController stops physical collision between its object and the solid colliders
 * of one target. It watches the overlap through the object's ObserveTrigger and restores the
 * collisions once no overlap is seen after the first fixed step. LegacyContainArea records objects
 * entering its box and reparents each one to itself while its collider bounds fit inside the area.
 * Otherwise it returns the object to the parent recorded at entry, and it forgets the object once
 * it neither overlaps nor fits. ContainAreaData and DisableCollisionTriggerData are the per-object
 * records these two classes keep.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GlobalsExtensions;

[Serializable]
public class ContainAreaData
{
    /// <summary>
    /// Parent the object had on entry, restored when it stops fitting or stops overlapping.
    /// </summary>
    public Transform Initial;
    public SCR_InGameObject Object;

    /// <summary>
    /// IsOverlap is cleared by OverlapEnd. IsContain is true while the object's bounds fit and it
    /// is parented to the area.
    /// </summary>
    public bool IsOverlap;
    public bool IsContain;

    public ContainAreaData(Transform initial, SCR_InGameObject obj, bool isOverlap, bool isContain)
    {
        Initial = initial;
        Object = obj;
        IsOverlap = isOverlap;
        IsContain = isContain;
    }
}

[RequireComponent(typeof(Collider2D))]
public class DisableCollisionController : MonoBehaviour
{
    public SCR_InGameObject Ignore;
    public DisableCollisionTriggerData ObserveData;
    /// <summary>
    /// True means the collisions still need to be turned off. It is set on disable or while the
    /// target is inactive, and cleared once Activate succeeds.
    /// </summary>
    bool isTargetSet = false;
    /// <summary>
    /// Fixed steps since the last enable. Restoring collisions waits until step 1 so the trigger
    /// has had a step to report overlaps.
    /// </summary>
    int updateCount = 0;

    /// <summary>
    /// When true, the stored override velocities are applied on the step at which collisions are
    /// restored at updateCount 1. Any observed overlap clears it.
    /// </summary>
    public bool SetOverride = false;
    internal Vector2 OverrideVelocity = new Vector2();
    internal float OverrideAngularVelocity = 0;

    public void Awake()
    {
        // Disabled at once so that OnEnable, which needs Ignore, runs only after Initialize
        // enables the component.
        enabled = false;
    }

    /// <summary>
    /// Returns false if moving already ignores possibleStatic, if possibleStatic has no non-trigger
    /// collider on itself or its children, or if moving is kinematic.
    /// </summary>
    public static bool CanCreate(SCR_InGameObject moving, SCR_InGameObject possibleStatic)
    {
        var canCreate = true;

        foreach (var controller in moving.GetComponents<DisableCollisionController>())
        {
            if (controller.Ignore == possibleStatic)
            {
                canCreate = false;
            }
        }

        if (!possibleStatic.GetComponentsSelfChildren<Collider2D>().Exists(a => !a.isTrigger))
        {
            canCreate = false;
        }

        if (moving.GetComponent<Rigidbody2D>().isKinematic)
        {
            canCreate = false;
        }

        return canCreate;
    }

    /// <summary>
    /// Collisions are turned off first. Enabling then runs OnEnable, which registers the overlap
    /// watch.
    /// </summary>
    public void Initialize(SCR_InGameObject target)
    {
        Ignore = target;
        isTargetSet = false;
        Activate();
        enabled = true;
    }

    public void OnEnable()
    {
        if (Ignore == null)
        {
            Destroy(this);
            return;
        }

        // Counts trigger overlaps between this object's ObserveTrigger and colliders attached to
        // the target's rigidbody.
        ObserveData = GetComponent<SCR_InGameObject>().ObserveTrigger.AddObserve(this, Ignore.GetComponent<Rigidbody2D>());

        updateCount = 0;

        if (isTargetSet)
        {
            Activate();
        }
    }

    public void OnDisable()
    {
        GetComponent<SCR_InGameObject>().ObserveTrigger.RemoveObserve(ObserveData);
        isTargetSet = true;
    }

    public void FixedUpdate()
    {
        if (Ignore == null)
        {
            Destroy(this);
            return;
        }

        // Seeing a real overlap cancels the override, so the stored velocity is not forced after
        // contact.
        if (ObserveData.OverlapCount > 0)
        {
            SetOverride = false;
        }

        if (!Ignore.gameObject.activeInHierarchy)
        {
            isTargetSet = true;
        }
        else if (isTargetSet)
        {
            Activate();
        }
        else if (ObserveData.OverlapCount <= 0 && updateCount > 0)
        {
            if (updateCount == 1 && SetOverride)
            {
                GetComponent<Rigidbody2D>().velocity = OverrideVelocity;
                GetComponent<Rigidbody2D>().angularVelocity = OverrideAngularVelocity;
            }

            Deactivate();
        }

        ++updateCount;
    }

    /// <summary>
    /// Re-enables collision only with the target's solid colliders attached to its own rigidbody,
    /// mirroring Activate, then destroys this component.
    /// </summary>
    public void Deactivate()
    {
        if (ObserveData != null)
        {
            GetComponent<SCR_InGameObject>().ObserveTrigger.RemoveObserve(ObserveData);
        }

        if (Ignore != null)
        {
            var colliders = Ignore.GetComponentsSelfChildren<Collider2D>().FindAll(a => !a.isTrigger);

            foreach (var c in colliders)
            {
                if (c.attachedRigidbody == Ignore.GetComponent<Rigidbody2D>())
                {
                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), c, false);
                }
            }
        }

        Destroy(this);
    }

    private void Activate()
    {
        // While the target is inactive nothing changes and isTargetSet keeps its value, so
        // FixedUpdate retries later.
        if (Ignore.gameObject.activeInHierarchy)
        {
            isTargetSet = false;

            var colliders = Ignore.GetComponentsSelfChildren<Collider2D>().FindAll(a => !a.isTrigger);

            foreach (var c in colliders)
            {
                if (c.attachedRigidbody == Ignore.GetComponent<Rigidbody2D>())
                {
                    Physics2D.IgnoreCollision(GetComponent<Collider2D>(), c);
                }
            }
        }
    }
}

[Serializable]
public class DisableCollisionTriggerData
{
    public DisableCollisionController Controller;
    public Rigidbody2D Target;
    public int OverlapCount;

    public DisableCollisionTriggerData(DisableCollisionController controller, Rigidbody2D target)
    {
        Controller = controller;
        Target = target;
        OverlapCount = 0;
    }
}

[RequireComponent(typeof(BoxCollider2D))]
public class LegacyContainArea : PhysicsArea
{
    /// <summary>
    /// Ensures children are moved out only on the first enable.
    /// </summary>
    private bool hasEnabled = false;

    public List<ContainAreaData> data = new List<ContainAreaData>();
    FixedUpdateObserve updateObserve = new FixedUpdateObserve();

    public LegacyContainArea()
    {

    }

    public List<SCR_InGameObject> GetData()
    {
        List<SCR_InGameObject> returnValue = new List<SCR_InGameObject>();

        data.FindAll(a => a.IsContain).ForEach(a => returnValue.Add(a.Object));

        return returnValue;
    }

    public void DelayedDisable()
    {
        StartCoroutine(DelayedDisableCoroutine());
    }

    private IEnumerator DelayedDisableCoroutine()
    {
        // Waits two fixed steps before deactivating the area.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        this.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        if (!hasEnabled)
        {
            // Objects placed under the area in the scene are moved to its parent on first enable,
            // so only FixedUpdate's containment check parents objects here.
            foreach (var obj in this.GetComponentsInChildren<SCR_InGameObject>())
            {
                if (obj != this.GetComponent<SCR_InGameObject>())
                {
                    obj.transform.parent = this.transform.parent;
                }
            }
        }

        hasEnabled = true;
    }

    public override void Awake()
    {
        base.Awake();

        // Scale is folded into the box size and offset, then reset. Example: size (2,1) at scale
        // (3,2) becomes size (6,2) at scale 1.
        this.GetComponent<Rigidbody2D>().rotation = 0;
        var boxCollider = this.GetComponent<BoxCollider2D>();
        boxCollider.size = new Vector2(boxCollider.size.x * this.transform.localScale.x, boxCollider.size.y * this.transform.localScale.y);
        boxCollider.offset = new Vector2(boxCollider.offset.x * this.transform.localScale.x, boxCollider.offset.y * this.transform.localScale.y);
        this.transform.localScale = Vector3.one;
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        // Skips objects already recorded, and objects whose current parent holds a
        // LegacyContainArea.
        if (
            data.Find(a => a.Object == overlapObject) == null &&
            overlapObject.transform.parent.GetComponentByInterface<LegacyContainArea>() == null)
        {
            data.Add(new ContainAreaData(overlapObject.transform.parent, overlapObject, true, false));
        }
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        data.FindAll(a => a.Object == overlapObject).ForEach(a => a.IsOverlap = false);
    }

    public void FixedUpdate()
    {
        data.RemoveAll(a => a.Object == null);

        foreach (var ob in data)
        {
            if (ob.IsOverlap)
            {
                // Both the min and max corners of the object's collider bounds must lie inside the
                // area's box bounds after Expand.
                var inside = 
                    this.GetComponent<BoxCollider2D>().bounds.Expand().Contains(ob.Object.GetComponent<Collider2D>().bounds.min) &&
                    this.GetComponent<BoxCollider2D>().bounds.Expand().Contains(ob.Object.GetComponent<Collider2D>().bounds.max);

                if (ob.IsContain != inside)
                {
                    ob.IsContain = inside;

                    if (inside)
                    {
                        ob.Object.transform.parent = this.transform;
                    }
                    else
                    {
                        ob.Object.transform.parent = ob.Initial;
                    }
                }

                // While contained, on steps where updateObserve reports a skip, velocity is forced
                // to (0, 1.7 × MinSpeed). For example, MinSpeed 2 gives (0, 3.4).
                if (ob.IsContain && updateObserve.DidSkip())
                {
                    ob.Object.GetComponent<Rigidbody2D>().velocity = new Vector2(0, SCR_GameManager.Instance.MinSpeed * 1.7f);
                }
            }
            else
            {
                // An object that no longer overlaps is released even if it still fitted.
                ob.IsContain = false;
                ob.Object.transform.parent = ob.Initial;
            }
        }

        // A released record now has both flags false, so it is dropped in the same step.
        data.RemoveAll(a => !a.IsContain && !a.IsOverlap);

        // Ticked once per fixed step, after the loop has read DidSkip.
        updateObserve.Tick();
    }
}
