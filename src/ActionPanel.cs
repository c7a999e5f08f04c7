/*
 * Shows a panel of spawnable items for whatever the main camera currently targets. FixedUpdate
 * watches the target's panel data and, when it changes, ClearElements destroys the old elements
 * and may start the slide-in coroutine, while PopulateElements builds one element per data entry.
 * Each Update places the panel by PanelAnimate's value and lays out every element along the
 * background's curve from ItemCurrent, which eases toward ItemTarget. ActionPanelPan changes
 * ItemTarget through Scroll and snaps it through Release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// [Attach: Gameplay]
// This object stores a list of elements in a panel. When scrolled, it controls the animation of each element so they
// all move around.
public class ActionPanel : ActionEvent
{
    public Camera HudCamera;
    public CameraManager MainCamera;

    public GameObject PanelPivot;
    public GameObject ElementHolder;
    public SCR_AnimateNumber PanelAnimate;

    public float ItemChangeSpeed = 0.5f;

    /// <summary>
    /// Scroll offset in item units: element i is laid out at i + ItemCurrent, so whole numbers line
    /// items up with their slots.
    /// </summary>
    public float ItemCurrent;
    public float ItemTarget;
    internal List<ActionPanelElement> Items = new List<ActionPanelElement>();
    internal int ItemsOnScreen;

    public ActionPanelBackgroundDataHolder IPadBackground;
    public ActionPanelBackgroundDataHolder IPhoneBackground;
    public ActionPanelBackgroundDataHolder background;

    private SCR_ActionPanelData elementData = null;

    public GameObject Arrow;
    private bool isAnimating = false;
    private bool canScroll;

    public GameObject ActionPanelOpen;

    private bool panelAnimateTarget;

	public void Awake ()
	{
    }

    public void Start()
    {
        this.ClearElements();
        this.SetBackground();
        // These callbacks switch the pivot off while the panel value sits at its minimum and back
        // on once it leaves it.
        this.PanelAnimate.ReachMin = () => this.PanelPivot.gameObject.SetActive(false);
        this.PanelAnimate.MoveFromMin = () => this.PanelPivot.gameObject.SetActive(true);

        // Start calls this after SetBackground, so the chosen background also stays hidden until
        // PopulateElements calls SetBackground again.
        IPadBackground.gameObject.SetActive(false);
        IPhoneBackground.gameObject.SetActive(false);
    }
    
    public void Update()
    {
        this.PanelPivot.transform.localPosition = new Vector3(this.PanelAnimate.Value, 0, 0);

        if (this.isAnimating)
        {
            // Keeps the target within [-(Count - ItemsOnScreen), 0] and eases it back by 20% per
            // frame, giving a soft overscroll. For example, with 10 items and 4 on screen, a
            // target of 1.5 drifts toward 0. Nothing eases while AnimateIn has isAnimating off.
            float target = Mathf.Min(0.0f, Mathf.Max(-(this.Items.Count - this.ItemsOnScreen), this.ItemTarget));
            this.ItemTarget = Mathf.Lerp(this.ItemTarget, target, 0.2f);
            this.ItemCurrent = Mathf.Lerp(this.ItemCurrent, this.ItemTarget, this.ItemChangeSpeed);
        }

        this.FlowElements();
    }

    public void FixedUpdate()
    {
        if (this.MainCamera.Target == null)
        {
            return;
        }

        SCR_ActionPanelData data = this.MainCamera.Target.Data as SCR_ActionPanelData;
        // The check is by reference, so the panel is rebuilt only for new data. A target without
        // panel data yields null, which clears the panel.
        if (this.elementData != data)
        {
            this.elementData = data;

            this.ClearElements();
            if (data != null)
            {
                this.PopulateElements(data);
            }
        }
    }

    private void FlowElements()
    {
        for (int i = 0; i < Items.Count; ++i)
        {
            ActionPanelElement e = Items[i];
            // PositionHorizontal maps the slot to a horizontal indent, and the vertical position
            // grows linearly with the slot.
            float alpha = i + this.ItemCurrent;
            e.transform.localPosition = new Vector2(
                (1.0f - this.background.Data.PositionHorizontal.Evaluate(alpha)) *
                this.background.Data.PositionScalar.x,
                alpha * this.background.Data.PositionScalar.y);
        }
    }

    // Destroys all the elements we generated.
    private void ClearElements()
    {
        foreach (Transform t in ElementHolder.transform)
        {
            Destroy(t.gameObject);
        }

        // Missing or empty data closes the panel at once. If the panel is not already fully open,
        // it slides in. If it is already open, the elements swap without replaying the animation.
        if (this.elementData == null || this.elementData.Data.Count == 0)
        {
            this.panelAnimateTarget = false;
            this.PanelAnimate.Set(false);

        }
        else if (this.PanelAnimate.Raw != 1)
        {
            this.panelAnimateTarget = true;
            StartCoroutine(this.AnimateIn());
        }

        this.Items.Clear();
    }

    private IEnumerator AnimateIn()
    {
        this.PanelAnimate.Set(false);

        this.ItemCurrent = 50;

        // StartCoroutine runs this up to the first yield immediately, so PopulateElements, which
        // follows, still sees isAnimating off and leaves ItemCurrent at 50.
        this.isAnimating = false;
        yield return new WaitForSeconds(0.95f);

        // By now PopulateElements has set canScroll, so a list that cannot scroll enters from the
        // other side.
        if (!canScroll)
            this.ItemCurrent = -50;

        this.PanelAnimate.Set(panelAnimateTarget);
        yield return new WaitForSeconds(0.4f);

        this.isAnimating = true;
    }

    // Sets the background of our panel. We pick a background appropriately sized for the items we need.
    private void SetBackground()
    {
        ActionPanelBackgroundData[] datas = this.gameObject.GetComponentsInChildren<ActionPanelBackgroundData>();
        foreach (var data in datas)
        {
            data.gameObject.SetActive(false);
        }

        // Any other device type keeps whatever background is already assigned.
        if (Globals.GetIOSType() == IOSType.iPad)
        {
            this.background = IPadBackground;
        }
        else if (Globals.GetIOSType() == IOSType.iPhone)
        {
            this.background = IPhoneBackground;
        }

        if (this.elementData == null)
        {
            this.background.SetBasedOnElements(0);
        }
        else
        {
            this.background.SetBasedOnElements(this.elementData.Data.Count);
        }

        this.background.gameObject.SetActive(true);
    }

    private void PopulateElements(SCR_ActionPanelData data)
    {
        this.SetBackground();

        float offset = 0;
        // Scrolling is possible only when there are more entries than the background has slots.
        this.canScroll = data.Data.Count > this.background.Data.NumberOfItems;
        const string ElementPrefab = "Prefab_ActionPanelElement";

        foreach (var e in data.Data)
        {
            var prefab = data.CustomPanelElement != null ? data.CustomPanelElement : Resources.Load<ActionPanelElement>(ElementPrefab);
            ActionPanelElement element = Instantiate(prefab);

            element.Data = data;
            if (!data.requireDrag)
            {
                TRIGGER_DragHorizontal drag = element.GetComponent<TRIGGER_DragHorizontal>();
                if (drag != null)
                {
                    drag.Offset = 1;
                }
            }

            element.transform.parent = this.ElementHolder.transform;
            element.transform.localScale = prefab.transform.localScale;
            element.transform.localPosition = new Vector3(0, offset, 0);
            offset += this.background.Data.PositionScalar.y;

            element.Sprite.sprite = e.Preview;

            // magnitude of bounds
            float sizing =
                Mathf.Sqrt(e.Preview.bounds.extents.x * e.Preview.bounds.extents.x +
                           e.Preview.bounds.extents.y * e.Preview.bounds.extents.y);

            // sizing is the half-diagonal of the preview bounds, so this makes it 90% of ItemSize.
            // For example, extents 3 and 4 give sizing 5, and with ItemSize 1 the scale is
            // multiplied by 0.18.
            element.Sprite.transform.localScale *= this.background.Data.ItemSize / sizing * 0.9f;
            element.SetSpawnPrefab(e);
            this.Items.Add(element);
        }

        this.ItemsOnScreen = this.background.Data.NumberOfItems;
        this.ItemsOnScreen = Mathf.Min(this.ItemsOnScreen, this.Items.Count);

        // Centres the visible slots on the holder. For example, with 3 on screen and spacing 2,
        // this is -2, so slots 0, 2 and 4 become -2, 0 and 2.
        float realOffset = (this.ItemsOnScreen - 1) / 2.0f * this.background.Data.PositionScalar.y * -1;
        this.ElementHolder.transform.localPosition = new Vector3(this.background.Data.HorizontalOffset, realOffset,
            this.ElementHolder.transform.localPosition.z);
        // Starts with the last items in the visible slots. For example, with 10 items and 4 on
        // screen, the target is -6, which shows items 6 to 9.
        this.ItemTarget = -(this.Items.Count - this.ItemsOnScreen);

        if (this.isAnimating)
        {
            // When the panel is already open, the list jumps straight there instead of easing.
            this.ItemCurrent = this.ItemTarget;
        }

        Arrow.SetActive(data.ShowHideArrow);

        // Should hide the arrow, but the panel isn't actually opened. Animate the arrow out.
        if (!data.ShowHideArrow && !ActionPanelOpen.gameObject.activeSelf)
        {
            ACTION_GlobalEvent.SendGlobalEvent("ActionPanelArrow");
        }
    }

    public override void OnEvent() { }

    public void Scroll(float amount)
    {
        // Converts a world-space drag into item units by dividing by the item spacing and the
        // panel's vertical scale. For example, with spacing 2 and scale 1, a drag of 1 scrolls
        // half an item.
        this.ItemTarget += amount * (1.0f / this.background.Data.PositionScalar.y) * (1.0f / this.transform.localScale.y);
    }

    public void Release()
    {
        // Snaps to a whole item so the list settles on slot boundaries. Update then clamps the
        // result into range.
        this.ItemTarget = Mathf.Round(this.ItemTarget);
    }
}
