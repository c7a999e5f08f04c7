/*
 * Drives one page's flip from input. While the page is dragged, horizontal pointer motion moves
 * Target.x, the pointer height sets Target.y, and both are clamped to 0..1. Each frame
 * LerpedTarget eases toward Target, faster when x rises than when it falls, and its x drives the
 * flip animation and mesh rebuild. Crossing 0.3 upward or 0.7 downward fires the page-turn
 * trigger, and release snaps Target.x to 0 or 1.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(ANIM_BookPageFlip))]
public class SCR_BookPage : MonoBehaviour, IOnDragEnd, IOnDragStart
{
    private const float DragSensitivity = 1.4f;
    /// <summary>
    /// Per-frame lerp fractions: x moves 4% of the remaining gap while rising and 1.4% while
    /// falling, and y always moves 4%.
    /// </summary>
    private const float FlipInLerp = 0.04f;
    private const float FlipOutLerp = 0.014f;
    public TRIGGER_OnDirectEvent OnPageTurn;

    public Vector2 Target = new Vector2(0, 0.5f);
    public Vector2 LerpedTarget = Vector2.zero;
    private Vector2 lastMousePosition;
    private Vector2 storedMousePosition;

    private bool isDown = false;

    /// <summary>
    /// The last flip value sent to the animation, used to detect threshold crossings and to skip
    /// unchanged frames.
    /// </summary>
    private float lastT = 0.5f;

    private Vector2 mousePosition { get { return InputManager.Instance.InputPosition; } }

    public float VisualOpenAmount
    {
        get
        {
            return LerpedTarget.x;
        }
        set
        {
            LerpedTarget.x = value;
        }
    }

    public float OpenAmount
    {
        get
        {
            return Target.x;
        }
        set
        {
            Target.x = value;
        }
    }

    /// <summary>
    /// Reads the target rather than the lerped value, so a page counts as flipped as soon as its
    /// target passes 0.5.
    /// </summary>
    public bool IsFlipped { get { return OpenAmount > 0.5f; } }

    private ANIM_BookPageFlip Anim { get { return GetComponent<ANIM_BookPageFlip>(); } }

    public void Start()
    {
        LerpedTarget = Target;
    }

    public void Update()
    {
        // Must run first so that inputVelocity measures the change since the previous frame.
        ProcessInput();
        var anim = Anim;

        if (isDown)
        {
            // For example, 100 px of motion on a 1000 px tall screen moves the target by 0.14;
            // leftward motion raises x.
            Vector2 inputVelocityInScreenSpace = inputVelocity / Screen.height * DragSensitivity;
            // Invert the x velocity
            inputVelocityInScreenSpace = new Vector2(-inputVelocityInScreenSpace.x, inputVelocityInScreenSpace.y);

            Target += inputVelocityInScreenSpace;

            // Height is taken directly from the pointer rather than accumulated, so a pointer at
            // 250 of 1000 px gives 0.25.
            float yReplacement = mousePosition.y / Screen.height;

            Target = new Vector2(Mathf.Clamp01(Target.x), Mathf.Clamp01(yReplacement));
        }

        if (Target.x > LerpedTarget.x)
        {
            LerpedTarget = Vector2.Lerp(LerpedTarget, Target, FlipInLerp);
        }
        else
        {
            LerpedTarget = new Vector2(Mathf.Lerp(LerpedTarget.x, Target.x, FlipOutLerp), Mathf.Lerp(LerpedTarget.y, Target.y, FlipInLerp));
        }

        anim.BendY = LerpedTarget.y;

        float t = LerpedTarget.x;

        // Snaps values near either end so the page settles exactly at 0 or 1 and the rebuild below
        // stops.
        if (t > 0.99999f)
        {
            t = 1f;
        }
        else if (t < .00001f)
        {
            t = 0f;
        }

        // Parsed as (rising through 0.3) or (falling through 0.7); for example, 0.29 to 0.31
        // fires, and so does 0.71 to 0.69.
        if (t >= 0.3f && lastT < 0.3f || t < .7f && lastT > .7f)
        {
            OnPageTurn.ExternalActivate();
        }

        // The animation tick and mesh regeneration run only when t changes.
        if (lastT != t)
        {
            lastT = t;
            anim.AnimationTick(t);

            anim.PageGraphic.GenerateMesh();
        }
    }

    private void ProcessInput()
    {
        lastMousePosition = storedMousePosition;
        storedMousePosition = mousePosition;
    }

    private Vector2 inputVelocity { get { return mousePosition - lastMousePosition; } }

    public void OnDragStart()
    {
        isDown = true;
    }

    public void OnDragEnd(List<GameObject> overlap)
    {
        isDown = false;
        // Release snaps x to 1 when above 0.5, otherwise to 0, so exactly 0.5 falls back to 0; y
        // is kept.
        Target = new Vector2(Target.x > .5f ? 1 : 0, Target.y);
    }

    public void Reset()
    {
        // Both the target and the lerped value are set, so the page jumps to its start side
        // without animating; a SCR_BookManager parent is required.
        if (GetComponentInParent<SCR_BookManager>().Data.OpenFromLeft)
        {
            VisualOpenAmount = 0;
            OpenAmount = 0;
        }
        else
        {
            VisualOpenAmount = 1;
            OpenAmount = 1;
        }
        Anim.Reset();
    }
}
