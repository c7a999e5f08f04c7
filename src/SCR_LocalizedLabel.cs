/*
 * Shows a translated text label that hangs from a point on a line and can be dragged with physics.
 * A fade animator drives the lifetime: rising from zero calls Create, which builds the graphic
 * prefab and a physics child, and returning to zero destroys both. FixedUpdate feeds visibility
 * into that fade, keeps the hang point in place, and sizes the collider once the text has been
 * measured. Update redraws the line, dot and text only while something is moving. Set changes
 * visibility or language and rebuilds a live label when the language changes.
 */
using UnityEngine;
using System;
using GlobalsExtensions;
using TouchScript.Layers;

public class SCR_LocalizedLabel : MonoBehaviour, IOnDragStart
{
    private const float MaximumDistance = 7;
    private const string PrefabName = "Prefab_LabelGraphic";

    [TextArea(3, 16)]
    public string Text = string.Empty;
    public LabelType Type;

    [Header("If specified, label will follow this object.")]
    public Transform AttachTo;
    [Header("Offset of the 'red dot' attach point.")]
    public Vector2 AttachPoint;

    /// <summary>
    /// Offset of the hang point. It is in this object's local space when AttachTo is null and a
    /// world-space difference from AttachTo otherwise.
    /// </summary>
    private Vector2 hangOffset = new Vector2();
    private LocalizedLabelLineBehaviour LineBehaviour;

    private LocalizedLabelHolder holder;
    private SCR_AnimateNumber lineAnimate;
    private SCR_AnimateNumber fadeInOut;
    private GameObject physics;

    private bool wasSleeping = false;
    private bool isHangingFixed = false;
    private bool isAnimating = false;
    private bool isFadingInOut = false;
    private bool isVisible = false;

    private string languageCode;

    private bool isInitialized = false;

    /// <summary>
    /// Holds the authored scale. Awake resets the transform to unit scale and applies this scale to
    /// the text and hang area instead.
    /// </summary>
    private Vector3 localScale;
    private bool hasSetSize;
    private bool hasHung;

    public Vector2 Size
    {
        get
        {
            if (isInitialized)
            {
                return physics.GetComponent<BoxCollider2D>().size;
            }

            // Default size used before the physics collider exists.
            return new Vector2(8, 1.8f);
        }
    }

    private void MoveFromMin()
    {
        isAnimating = true;
        holder.GraphicsHolder.SetActive(true);
    }

    private void ReachMin()
    {
        isAnimating = false;
        holder.GraphicsHolder.SetActive(false);
    }

    public void Awake()
    {
        localScale = transform.localScale;
        transform.localScale = Vector3.one;

        languageCode = LocalizationManager.Instance.LanguageCode;
        // Titles always show, and other labels follow the global visibility setting.
        isVisible = Type == LabelType.MenuTitle || Type == LabelType.LevelTitle ? true : LocalizationManager.Instance.IsVisible;
    }

    public void Start()
    {
        fadeInOut = gameObject.AddComponent<SCR_AnimateNumber>();
        // The label's objects exist only while the fade is above its minimum: they are created as
        // it starts rising and destroyed when it reaches zero.
        fadeInOut.MoveFromMin = () => {
            Create ();
            isFadingInOut = true;
        };
        fadeInOut.ReachMin = () => {
            DestroyLabel();
            isFadingInOut = false;
        };
        fadeInOut.MoveFromMax = () => {
            isFadingInOut = true;
        };
        fadeInOut.ReachMax = () => {
            isFadingInOut = false;
        };
    }

    public void Set(bool visible, string language)
    {
        if (Type == LabelType.MenuTitle)
        {
            isVisible = true;
        }
        else
        {
            isVisible = visible;
        }

        // The label is rebuilt only when the language actually changes and the label currently
        // exists. Otherwise the new code is used at the next Create.
        if (languageCode != language)
        {
            languageCode = language;

            if (isInitialized)
            {
                Recreate();
            }
        }
        else
        {
            languageCode = language;   
        }
    }

    public void DestroyLabel()
    {
        // Cleared first so that Update and FixedUpdate stop touching the destroyed objects.
        isInitialized = false;
        
        DestroyImmediate(physics);
        DestroyImmediate(holder.gameObject);
    }

    private void Recreate()
    {
        DestroyLabel();
        
        Create();
    }

    public void Create()
    {
        var graphic = Instantiate(Resources.Load(PrefabName)) as GameObject;
        graphic.transform.SetParentZeroOut(transform.parent);
        graphic.name = name + " (Generated)";

        physics = new GameObject();
        physics.transform.SetParentZeroOut(transform);
        physics.name = "LocalizedLabel_" + name + "_Generated";

        //Graphics
        holder = graphic.GetComponent<LocalizedLabelHolder>();

        holder.Text.SetLanguage(LocalizationManager.Instance.LanguageCode);

        // Text starts fully transparent and is faded in by Update from fadeInOut.Value.
        holder.Text.FontColor = holder.Text.FontColor.SetAlpha(0);
        holder.Shadow.FontColor = holder.Shadow.FontColor.SetAlpha(0);
        fadeInOut.Raw = 0;
        isFadingInOut = true;

        lineAnimate = graphic.GetComponent<SCR_AnimateNumber>();

        // Restricts the hang area to this label's own physics object, matched by the generated
        // name set above.
        holder.HangArea.NameContainsFilter = "LocalizedLabel_" + name + "_Generated";
        holder.HangArea.transform.localScale = localScale;

        lineAnimate.MoveFromMin = () => MoveFromMin();
        lineAnimate.ReachMin = () => ReachMin();
        lineAnimate.MoveFromMax = () => isAnimating = true;
        lineAnimate.ReachMax = () => isAnimating = false;

        var translated = LocalizationManager.Instance.Translate(Text, true);

        holder.Text.Text = translated;
        holder.Shadow.Text = translated;

        holder.TextHolder.transform.position = physics.transform.position;
        holder.TextHolder.transform.rotation = physics.transform.rotation;

        // An empty translation hides the label, which fades it out and then destroys it.
        if (translated == string.Empty)
        {
            isVisible = false;
        }

        int size = GetFontSize();
        holder.Text.FontSize = size;
        holder.Shadow.FontSize = size;
        // Dividing by the font size makes text size independent of font size in world units. For
        // example, size 45 with authored scale 1 gives a factor of 1/45.
        holder.TextHolder.transform.localScale = new Vector3(1f / size * localScale.x, 1f / size * localScale.y, 1);

        if (Type == LabelType.LevelTitle)
        {
            holder.TextHolder.transform.localScale *= 1.8f;
        }

        if (Type == LabelType.MenuTitle)
        {
            holder.Text.FontColor = Color.black;
            holder.Shadow.gameObject.SetActive(false);
        }

        SetHangAttachPoint();

        // A tiny placeholder box. FixedUpdate resizes it once the text width is known.
        var collider = physics.AddComponent<BoxCollider2D>();
        collider.size = new Vector2 (0.1f, 0.1f);
        var physicsContainer = physics.AddComponent<SCR_InGameObject>();

        var keepUpright = physics.AddComponent<SCR_KeepUpright>();
        keepUpright.RemovePhysicsData();

        if (Type == LabelType.MenuTitle)
        {
            physics.GetComponent<Rigidbody2D>().mass = 1.7f;
            keepUpright.Stiffness = 0.7f;
            physicsContainer.AddPhysicsData(keepUpright, 0.08f, 16.31f);
        }
        else
        {
            physics.GetComponent<Rigidbody2D>().mass = 0.2f;
            keepUpright.Stiffness = 0.7f;
            physicsContainer.AddPhysicsData(keepUpright, 0.08f, 17.31f);
        }

        physicsContainer.OnDragResize = DragResizeBehaviour.Off;
        
        physics.AddComponent<SCR_Hangable>();

        physics.AddComponent<LocalizedLabelPhysics>();
        physics.AddComponent<DATA_DraggingOffset>().Offset = new Vector2(0, 2.5f);

        // Marks the collider for resizing in FixedUpdate.
        hasSetSize = false;

        isInitialized = true;

        // Hangs the new label straight away, which is the first hang and makes no sound.
        holder.HangArea.SetHang (physics.GetComponent<SCR_Hangable>());

        var clickForward = physics.gameObject.AddComponent<LocalizedLabelClickForward>();
        clickForward.Target = this;
    }

    public void FixedUpdate()
    {
        if (Type == LabelType.LevelTitle)
        {
            // Level titles fade out after 5 seconds of level time.
            if (Time.timeSinceLevelLoad > 5)
            {
                isVisible = false;
            }
        }

        // Drives the fade toward full or zero every physics step. The callbacks registered in
        // Start create or destroy the label.
        fadeInOut.Set(isVisible);

        if (isInitialized)
        {
            var attachPoint = GetHangAttachPoint();
            if (attachPoint != holder.HangArea.transform.position)
            {
                holder.HangArea.transform.position = attachPoint;
            }

            // Runs once per hang, when the hangable first reports hanging after creation or after
            // a drag.
            if (!isHangingFixed && physics.GetComponent<SCR_Hangable>().IsHanging)
            {
                isHangingFixed = true;
                var physicsNoBorder = LayerMask.NameToLayer("OnlyCollideWithBorder");
                physics.GetComponent<SCR_InGameObject>().AddPhysicsData(this, layer: physicsNoBorder);
                gameObject.SetLayerRecursively(physicsNoBorder);

                // The attach sound starts from the second hang, so the initial hang made in Create
                // stays silent.
                if (hasHung)
                {
                    AudioManager.Instance.OnLabelAttach();
                }

                hasHung = true;
            }

            // The line animation is updated only while the body is awake, so a resting label keeps
            // its line state.
            if (!physics.GetComponent<Rigidbody2D>().IsSleeping())
            {
                lineAnimate.Set(physics.GetComponent<SCR_Hangable>().IsHanging && LineBehaviour != LocalizedLabelLineBehaviour.None);
            }

            // Text width is only known after rendering, so sizing waits until it is non-zero. It
            // then runs once per Create.
            if (!hasSetSize && holder.Text.TextWidthPixels > 0.01f)
            {
                hasSetSize = true;
                
                Vector3 textSize = new Vector3(holder.Text.TextWidthPixels, holder.Text.TextHeightPixels, 1);
                // Converts pixels to world units. For example, 450 px × (1/45) = 10 units wide at
                // authored scale 1.
                textSize.x *= holder.TextHolder.transform.localScale.x;
                textSize.y *= holder.TextHolder.transform.localScale.y;

                physics.GetComponent<BoxCollider2D>().size = textSize;

                // The physics data is removed and re-added so the resized collider is registered
                // on the border-only layer.
                physics.GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
                var physicsNoBorder = LayerMask.NameToLayer("OnlyCollideWithBorder");
                physics.GetComponent<SCR_InGameObject>().AddPhysicsData(this, layer: physicsNoBorder);
                gameObject.SetLayerRecursively(physicsNoBorder);

                physics.GetComponent<SCR_InGameObject>().ObserveTrigger.Reset();
            }
        }
    }

    private float lastClick = 0;

    public void OnClickExternal()
    {
        // Two clicks within 0.3 s re-hang the label at its hang point.
        if (Time.time - lastClick < 0.3f)
        {
            holder.HangArea.SetHang (physics.GetComponent<SCR_Hangable>());
        }

        lastClick = Time.time;
    }

    public void OnDragStart()
    {
        if (isHangingFixed)
        {
            AudioManager.Instance.OnLabelDetach();
        }

        // Drag releases the hang and its physics data, and FixedUpdate re-applies both on the next
        // hang.
        isHangingFixed = false;
        physics.GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
    }

    public void Update()
    {
        if (isInitialized)
        {
            if (isFadingInOut)
            {
                holder.Text.FontColor = holder.Text.FontColor.SetAlpha(fadeInOut.Value);
                holder.Shadow.FontColor = holder.Shadow.FontColor.SetAlpha(fadeInOut.Value);
            }

            // Redraws only while the line animates, the body moves or a fade runs, which saves
            // work for resting labels.
            if (isAnimating || !physics.GetComponent<Rigidbody2D>().IsSleeping() || isFadingInOut)
            {
                // The line and dot fade together with the text and also with their own show and
                // hide animation.
                var alpha = lineAnimate.Value * fadeInOut.Value;

                var attachPoint = GetAttachPoint();
                var otherAttachPoint = GetLabelAttachPoint();

                holder.Dot.transform.position = attachPoint;

                holder.Line.UpdateGraphic(attachPoint, otherAttachPoint, alpha);
                holder.Dot.UpdateGraphic(alpha);

                holder.TextHolder.transform.position = physics.transform.position;
                holder.TextHolder.transform.rotation = physics.transform.rotation;
            }
        }
    }

    private void SetHangAttachPoint()
    {
        Vector2 attachTarget;
        var tooFar = false;

        if (AttachTo == null)
        {
            // Records where the physics body currently sits relative to this label.
            hangOffset = transform.InverseTransformPoint(physics.transform.position);
            attachTarget = transform.TransformPoint(AttachPoint);
        }
        else
        {
            hangOffset = physics.transform.position - AttachTo.position;
            attachTarget = AttachTo.TransformPoint(AttachPoint);

            // A target more than 7 units from the label counts as too far.
            if ((attachTarget - (Vector2)transform.position).magnitude > MaximumDistance)
            {
                tooFar = true;
            }
        }

        // The line's length comes from the hang offset, before the too-far case changes the offset
        // below.
        holder.Line.SetLength(hangOffset.magnitude);

        var diff = attachTarget - (Vector2)transform.position;

        if (tooFar)
        {
            // In the too-far case, the hang point is moved 2.5 units left and up of the body, and
            // the line leaves from the label's bottom.
            hangOffset = (Vector2)transform.InverseTransformPoint(physics.transform.position + new Vector3(-2.5f, 2.5f));
            LineBehaviour = LocalizedLabelLineBehaviour.Bottom;
        }
        else if (diff.sqrMagnitude < 1)
        {
            LineBehaviour = LocalizedLabelLineBehaviour.None;
        }
        else if (diff.y > 0)
        {
            LineBehaviour = LocalizedLabelLineBehaviour.Top;
        }
        else
        {
            LineBehaviour = LocalizedLabelLineBehaviour.Bottom;
        }
    }

    private Vector3 GetHangAttachPoint()
    {
        if (AttachTo == null)
        {
            return transform.TransformPoint(hangOffset);
        }
        // Follows AttachTo's position but ignores its rotation and scale.
        return AttachTo.position + (Vector3)hangOffset;
    }

    private Vector3 GetLabelAttachPoint()
    {
        // The line meets the middle of the collider's top or bottom edge. With no line, it meets
        // the body's centre.
        switch (LineBehaviour)
        {
            case LocalizedLabelLineBehaviour.Top:
                return physics.transform.TransformPoint(new Vector3(0, Size.y * 0.5f, 0));
            case LocalizedLabelLineBehaviour.Bottom:
                return physics.transform.TransformPoint(new Vector3(0, Size.y * -0.5f, 0));
        }

        return physics.transform.position;
    }

    private Vector3 GetAttachPoint()
    {
        if (AttachTo == null)
        {
            return transform.TransformPoint(AttachPoint);
        }
        return AttachTo.TransformPoint(AttachPoint);
    }

    public int GetFontSize()
    {
        switch (Type)
        {
            case LabelType.GameLabel:
                return 45;
            case LabelType.LevelTitle:
                return 60;
            case LabelType.MenuTitle:
                return 72;
        }

        return -1;
    }
}
