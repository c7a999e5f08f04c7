/*
 * Single-finger probe that turns touches on objects into messages and physics drags. On accepted
 * entry it sends OnDown. For interactable objects it then watches the click in parallel
 * (OnRelease, then OnClick if the finger never moved). A drag starts once the finger moves or the
 * body is already moving. Dragging builds a clone hierarchy on the Dragging layer, turns the
 * original solid colliders into triggers and pulls the body toward the finger every fixed step
 * while it is scaled up. OnFinish undoes the scale and physics settings and applies an upward
 * release impulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpringJoint2D))]
public class InputObjectSingle : InputObject
{
	public UserInput Input;

    public Vector2 ScreenPosition { get { return this.Input.position; } }

    /// <summary>
    /// Set once the first drag starts, so later entries for this input send nothing, not even
    /// OnDown.
    /// </summary>
    bool hasPickedUp;
    /// <summary>
    /// Release impulse, scaled by this probe's mass clamped to 0–1; for example, a mass of 0.5
    /// gives (0, 1.5).
    /// </summary>
    readonly Vector2 OnReleaseForce = new Vector2(0f, 3f);
    readonly float AutoGrabVelocitySqr = 1f;
    
	/// <summary>
	/// Original colliders that were switched to triggers during drags; OnFinish marks each one with
	/// DisableOverlapController.
	/// </summary>
	List<Collider2D> pickedUpSolid = new List<Collider2D>();
	List<Rigidbody2D> pickedUpRigidbody = new List<Rigidbody2D>();
    /// <summary>
    /// Generated parent objects holding the clone hierarchies; OnFinish destroys them together with
    /// their clones.
    /// </summary>
    List<GameObject> generated = new List<GameObject>();
    
	public override void Initialize()
	{
		// Another valid single probe on the same camera within 2.4 screen units (distance divided
		// by Framework.dpi) queues a zoom object that takes both fingers.
		foreach (InputObject i in GetOtherInputObjects())
		{
			InputObjectSingle i_s = i as InputObjectSingle;

            if (i_s != null && i_s.IsValid())
            {
                float magnitude = (i_s.Input.position - Input.position).magnitude / Framework.dpi;
                if (magnitude < 2.4f)
                {
                    _NewInputManager.Instance.CreateInputObject<InputObjectZoom>(new UserInput[] { i_s.Input, Input });
                }
            }
        }
	}

    public override IEnumerator TriggerEnter(Collider2D other, int objectSortingMain)
    {
        // Handling touches...
        if (!hasPickedUp)
        {
            other.SendMessage("OnDown", SendMessageOptions.DontRequireReceiver);
            if ((objectSortingMain & Framework.MaskingIsInteractable) > 0)
            {
                Transform pickup = other.attachedRigidbody.transform;
                // The grab point is stored in the body's local space so it moves with the body
                // while it is pulled.
                Vector2 localGrabPoint = pickup.InverseTransformPoint(this.transform.position);

                StartCoroutine(ClickBegin(other));

                // The drag begins when the finger moves, or at once if the body's squared speed is
                // already at least 1 (AutoGrabVelocitySqr).
                while (Input.phase != TouchPhase.Moved && other.attachedRigidbody.velocity.sqrMagnitude < AutoGrabVelocitySqr)
                {
                    yield return new WaitForEndOfFrame();
                }

                // The flag is checked again after the wait because another TriggerEnter on this
                // probe may have started a drag while this one was waiting.
                if (!hasPickedUp)
                {
                    hasPickedUp = true;
                    StartCoroutine(DragBegin(other, objectSortingMain, localGrabPoint));
                }
            }
        }
        yield return null;
    }

    private IEnumerator ClickBegin(Collider2D other)
    {
        bool hasMoved = false;
            // The loop watches only for Ended; a move at any point during the touch rules out
            // OnClick.
            while (Input.phase != TouchPhase.Ended)
            {
                if (Input.phase == TouchPhase.Moved)
                    hasMoved = true;
                yield return new WaitForEndOfFrame();
            }
            other.SendMessage("OnRelease", SendMessageOptions.DontRequireReceiver);
            if (!hasMoved)
            other.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        yield return null;
    }

    private GameObject CreateDragging(GameObject source)
    {
        // Builds an empty mirror of the source hierarchy with copied local transforms, recursing
        // through children on the Dragging layer.
        GameObject g = new GameObject();
        g.name = source.name;
        g.transform.localPosition = source.transform.localPosition;
        g.transform.localRotation = source.transform.localRotation;
        g.transform.localScale = source.transform.localScale;

        g.layer = LayerMask.NameToLayer("Dragging");

        foreach(Transform op in source.transform)
        {
            GameObject c = CreateDragging(op.gameObject);
            // Passing worldPositionStays as false keeps the copied local position, rotation and
            // scale relative to the new parent.
            c.transform.SetParent(g.transform, false);
        }

        foreach(Collider2D c in source.GetComponents<Collider2D>())
        {
            // Each solid collider is copied onto the clone and the original becomes a trigger, so
            // only the clone collides while the body is dragged. Objects already on the Dragging
            // layer are skipped so that clones are not cloned again.
            if (!c.isTrigger && source.layer != LayerMask.NameToLayer("Dragging"))
            {
                Framework.CopyComponent(c, g);
                c.isTrigger = true;
                pickedUpSolid.Add(c);
            }                
        }
        
        return g;
    }
    

    private IEnumerator DragBegin(Collider2D other, int objectSortingMain, Vector2 localGrabPoint)
    {
        float defaultScaleGrabToCenter = SCR_CustomDraggingData.DefaultScaleGrabToCenter;
        float defaultInteractScalar = SCR_CustomDraggingData.DefaultInteractScalar;
        float defaultLinearDrag = SCR_CustomDraggingData.DefaultLinearDrag;
        float defaultAngularDrag = SCR_CustomDraggingData.DefaultAngularDrag;
        Vector2 defaultOffset = DATA_DraggingOffset.DefaultOffset;

        // clean up overlap issues
        DisableOverlapController[] overlap = other.GetComponents<DisableOverlapController>();
        for (int i = 0; i < overlap.Length; i++)
        {
            DestroyImmediate(overlap[i]);
        }

        // make new object
        GameObject drag = CreateDragging(other.attachedRigidbody.gameObject);

        // make game object parent
        GameObject generate = new GameObject();
        generate.name = "Dragging (Generated)";
        // The generated parent sits at the collider's transform, so the clone hierarchy follows
        // the dragged object.
        generate.transform.SetParentZeroOut(other.transform);
        generate.layer = LayerMask.NameToLayer("Dragging");

        // make drag parent to gameobject parent
        drag.transform.SetParentZeroOut(generate.transform);
        generated.Add(generate);

        var trail = Instantiate(Resources.Load("Prefab_MovementTrail")) as GameObject;
        trail.transform.SetParent(other.transform);
        trail.transform.localPosition = localGrabPoint;

        other.attachedRigidbody.AddPhysicsData(this, defaultLinearDrag, defaultAngularDrag);
        pickedUpRigidbody.Add(other.attachedRigidbody);

        other.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        
        StartCoroutine(Resize(other.attachedRigidbody));

        while (true)
        {
            // The grab point is multiplied by DefaultScaleGrabToCenter before being turned into a
            // world point, so the pull point lies at the scaled position; a factor of 0 would pull
            // at the body's local origin.
            Vector2 pullFrom = other.attachedRigidbody.GetRelativePoint(localGrabPoint * defaultScaleGrabToCenter);
            Vector2 pullTo = GetComponent<Rigidbody2D>().position + defaultOffset;
            float interactScalar = defaultInteractScalar;

            // Uses this probe's mass, capped at 1. For example, with the finger 2 units right of
            // the pull point, an interact scalar of 10 and a mass of 0.5, the force is (10, 0).
            float scalar = GetComponent<Rigidbody2D>().mass < 1f ? GetComponent<Rigidbody2D>().mass : 1f;
            Vector2 force = (pullTo - pullFrom) * interactScalar * scalar;

            other.attachedRigidbody.AddForceAtPosition(force, pullFrom);

            // The loop never exits on its own; it stops only when Unity stops this component's
            // coroutines, for example when the probe is destroyed.
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator Resize(Rigidbody2D body)
    {
        // An existing IsResizing marker means the body is already being resized, so its scale is
        // left alone.
        if (body.gameObject.GetComponent<IsResizing>())
        {
            yield return null;
        }
        else
        {
            Vector3 original = body.transform.localScale;
            IsResizing resize = body.gameObject.AddComponent<IsResizing>();
            resize.Original = original;
            float t = 0;
            bool isAnimating = true;

            while (Input.phase != TouchPhase.Ended && Input.phase != TouchPhase.Canceled)
            {
                if (isAnimating)
                {
                    // t grows by 9 × deltaTime per frame, so the scale reaches 1.5 times the
                    // original in about 1/9 of a second (roughly 7 frames at 60 fps).
                    t = Mathf.Clamp01(t + (Time.deltaTime * 9));
                    body.transform.localScale = original * (1 + (t / 2));
                    if (t == 1)
                    {
                        isAnimating = false;
                    }
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    yield return new WaitForFixedUpdate();
                }
            }

            // The original scale is restored when the touch ends or is cancelled; OnFinish also
            // restores it from the IsResizing marker.
            body.transform.localScale = original;
        }
    }

    public override void TriggerExit(Collider2D other)
	{
	}
    
	public override void OnFinish()
	{
		foreach (Rigidbody2D i in pickedUpRigidbody)
		{
			i.RemovePhysicsData(this);
			i.AddForce(OnReleaseForce * Mathf.Clamp01(GetComponent<Rigidbody2D>().mass), ForceMode2D.Impulse);
            IsResizing resizing = i.GetComponent<IsResizing>();
            if (resizing != null)
            {
                i.transform.localScale = resizing.Original;
                // Removing the marker lets a later drag run Resize again.
                Destroy(i.gameObject.GetComponent<IsResizing>());
            }            
        }

        foreach (Collider2D i in pickedUpSolid)
		{
			i.gameObject.AddComponent<DisableOverlapController>();
		}

        foreach (GameObject g in generated)
        {
            Destroy(g);
        }
    }

    public override void LateUpdate()
	{
		base.LateUpdate();
		// MovePosition moves the probe's rigidbody to the finger's world point, so physics
		// contacts and the drag target follow the touch.
		this.GetComponent<Rigidbody2D>().MovePosition(Viewer.ScreenToWorldPoint(Input.position));
	}
}
