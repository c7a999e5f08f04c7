/*
 * Runs the HUD's less-used behaviours in a built world. Each test builds its objects inside
 * Host.Build, advances the host by frames or seconds, and drives input through touches, mouse
 * presses or UI presses. It then checks positions, camera rects or flags, and most tests also
 * check that Host.Errors stayed empty. The helpers share state through the fields: Room sets the
 * screen and fills data and manager, and PanelRoom calls Room before it fills panel and hud.
 * HudPress and Item therefore only work after PanelRoom has run. Child, Tappable and Pinch keep no
 * state; they build pieces or play input sequences.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The HUD's less-travelled parts: the pinch to the nearest panel area and the peek arrows' holder, the action panel's
// scroll, tab and notify, the older reveal slider and the slider bar and tray, and the loading screen's spinner.
public class HudMoreTests : WorldTest
{
    /// <summary>
    /// Room fills data and manager, and PanelRoom fills panel and hud; a test that skips those
    /// helpers leaves them null.
    /// </summary>
    private SetupData data;
    private CameraManager manager;
    private ActionPanel panel;
    private Camera hud;

    // A room 16 x 12 at the origin: its setup data, and the main camera (with input) that frames it.
    private void Room()
    {
        // The screen is set before any camera is built, so every screen-point conversion in these
        // tests runs against a 1024 by 768 screen.
        Host.SetScreen(1024, 768, 132);
        data = new GameObject("Setup").AddComponent<SetupData>();
        data.CameraTargetMain = Area("Room", Vector2.zero, new Vector2(16f, 12f));
        manager = InputCamera(6f).gameObject.AddComponent<CameraManager>();
        manager.Data = data;
    }

    /// <summary>
    /// Makes a named child under parent and sets its local position to at. SetParent with false
    /// keeps the local values, and the added component is returned. A null parent leaves the object
    /// at the scene root, which the older slider test uses for its cameras.
    /// </summary>
    private static T Child<T>(Transform parent, string name, Vector2 at = default(Vector2)) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        child.transform.localPosition = at;
        return child.AddComponent<T>();
    }

    // A press and release on an object in the room, as a finger would.
    private static GameObject Tappable(string name, Vector2 at)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = at;
        // No size is set on the collider, so it is a default box around at, which the tap lands
        // on.
        thing.AddComponent<BoxCollider2D>();
        thing.AddComponent<SCR_InteractObject>();
        thing.AddComponent<TRIGGER_OnClick>();
        return thing;
    }

    /// <summary>
    /// Plays a two-finger gesture centred on a world point. The fingers start from pixels either
    /// side horizontally, move to to pixels either side, and then lift. With 30 and 80 the gap
    /// grows from 60 to 160 pixels, a spread; with 80 and 30 it shrinks, a pinch.
    /// </summary>
    private static void Pinch(Vector2 world, float from, float to)
    {
        Vector2 at = ScreenPoint(world);
        foreach (float offset in new[] { from, to })
        {
            // The first pass reports Began and the second Moved; if from equals to, both passes
            // read Began.
            TouchPhase phase = offset == from ? TouchPhase.Began : TouchPhase.Moved;
            Host.SetTouches(new Touch { fingerId = 0, position = at - new Vector2(offset, 0f), phase = phase },
                new Touch { fingerId = 1, position = at + new Vector2(offset, 0f), phase = phase });
            Host.Step();
        }
        // Clearing the touches and stepping once more ends the gesture before the caller checks
        // the camera.
        Host.SetTouches();
        Host.Step();
    }

    [Fact]
    public void SpreadingTwoFingersOnTheRoomGoesToTheNearestPanelAreaAndPinchingGoesBack()
    {
        // Ends up holding the last panel area built, the one at (5, -3).
        SCR_CameraTargetArea stove = null;
        Host.Build(() =>
        {
            Room();
            GameObject backdrop = new GameObject("Backdrop");
            // The backdrop that carries the pinch overlay is scaled to match the 16 by 12 room.
            backdrop.transform.localScale = new Vector3(16f, 12f, 1f);
            GotoNearestNavigationOverlay pinch = backdrop.AddComponent<GotoNearestNavigationOverlay>();
            pinch.Manager = manager;
            pinch.SetupData = data;
            foreach (Vector2 at in new[] { new Vector2(-5f, 3f), new Vector2(5f, -3f) })
            {
                stove = Area("Panel Area " + at, at, new Vector2(4f, 3f));
                // Both candidate areas carry panel data with an empty item list.
                stove.gameObject.AddComponent<SCR_ActionPanelData>().Data = new List<ActionPanelDataInternal>();
            }
        });
        Host.Step();

        // The spread is centred at (2, -1). The area at (5, -3) lies about 3.6 units away and the
        // one at (-5, 3) about 8.1, so the target must be stove, and after 100 steps the camera
        // has reached its x of 5.
        Pinch(new Vector2(2f, -1f), 30f, 80f);
        Assert.Same(stove, manager.Target);
        Host.Step(100);
        Assert.Equal(5f, manager.transform.position.x, 2);

        // Pinching in near the area the camera now frames returns the target to the room's main
        // area.
        Pinch(new Vector2(5f, -3.5f), 80f, 30f);
        Assert.Same(data.CameraTargetMain, manager.Target);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheArrowHolderShowsTheArrowsUntilTheyCloseByThemselves()
    {
        NavigationArrowHolder holder = null;
        Host.Build(() =>
        {
            Room();
            GameObject peek = new GameObject("Peek Right");
            peek.AddComponent<BoxCollider2D>();
            peek.AddComponent<SpriteRenderer>();
            // A right-pointing peek area, matching the single right arrow given to the holder.
            peek.AddComponent<SCR_PeekAreaData>().Direction = PeekAreaDirection.Right;
            GameObject button = Tappable("Arrow Holder", new Vector2(-6f, -4f));
            holder = button.AddComponent<NavigationArrowHolder>();
            holder.Animate = button.AddComponent<SCR_AnimateNumber>();
            // Holder is the object that is scaled when the arrows show; the first checks find it
            // at scale 0.
            holder.Holder = Child<Transform>(button.transform, "Scaled").gameObject;
            holder.Graphic = Child<SpriteRenderer>(button.transform, "Graphic");
            holder.GraphicArrow = new List<SpriteRenderer> { Child<SpriteRenderer>(holder.Holder.transform, "Arrow Right") };
            holder.Activated = Child<Transform>(button.transform, "Arrows").gameObject;
            // The arrow manager and the holder point at each other; the manager's flow data is a
            // bare component.
            NavigationArrowManager arrows = new GameObject("Arrows").AddComponent<NavigationArrowManager>();
            arrows.Data = new GameObject("Main Flow").AddComponent<FlowAreaData>();
            arrows.Holder = holder;
            holder.Manager = arrows;
        });
        Host.Step();
        Assert.False(holder.Activated.activeSelf);
        Assert.Equal(0f, holder.Holder.transform.localScale.x);

        // After the tap and 1.2 seconds the arrows are open: scaled to 1 and fully opaque, with
        // the button graphic hidden and its collider off.
        Tap(holder.transform.position);
        Host.StepSeconds(1.2f);
        Assert.True(holder.Activated.activeSelf);
        Assert.Equal(1f, holder.Holder.transform.localScale.x);
        Assert.False(holder.Graphic.enabled);
        Assert.Equal(1f, holder.GraphicArrow[0].color.a);
        Assert.False(holder.GetComponent<Collider2D>().enabled);

        // Four more seconds with no input and the holder closes by itself, restoring the graphic
        // and the collider.
        Host.StepSeconds(4f);
        Assert.False(holder.Activated.activeSelf);
        Assert.True(holder.Graphic.enabled);
        Assert.True(holder.GetComponent<Collider2D>().enabled);
        Assert.Empty(Host.Errors);
    }

    // The room's main area holds a panel of the given spawns; the panel (as in a scene) sits before a HUD camera far to the side.
    private SCR_ActionPanelData PanelRoom(params string[] spawns)
    {
        Room();
        SCR_ActionPanelData shelf = data.CameraTargetMain.gameObject.AddComponent<SCR_ActionPanelData>();
        shelf.Data = new List<ActionPanelDataInternal>();
        foreach (string spawn in spawns)
        {
            // Each spawn name yields one item: its preview is loaded from Resources as the name
            // plus " Icon", and its spawn is a fresh object of that name, which the crayon test
            // later reads back.
            shelf.Data.Add(new ActionPanelDataInternal { Preview = Resources.Load<Sprite>(spawn + " Icon"), Spawn = new GameObject(spawn) });
        }
        GameObject hudObject = new GameObject("HUD Camera");
        // The HUD camera sits 100 units to the side, level with the panel, so presses seen through
        // it land on the panel and not on the room.
        hudObject.transform.position = new Vector3(100f, 0f, -10f);
        hud = hudObject.AddComponent<Camera>();
        hud.orthographic = true;
        hud.depth = 1f;
        hudObject.AddComponent<SCR_CameraReceiveInput>();

        panel = new GameObject("Action Panel").AddComponent<ActionPanel>();
        panel.transform.position = new Vector3(100f, 0f, 0f);
        panel.MainCamera = manager;
        panel.HudCamera = hud;
        panel.PanelAnimate = panel.gameObject.AddComponent<SCR_AnimateNumber>();
        // The slide runs between 8 and 0; HudTests finds the pivot at x 8 while hidden and at 0
        // once shown.
        panel.PanelAnimate.Min = 8f;
        panel.PanelAnimate.Max = 0f;
        panel.PanelPivot = Child<Transform>(panel.transform, "Pivot").gameObject;
        panel.ElementHolder = Child<Transform>(panel.PanelPivot.transform, "Elements").gameObject;
        // Both device backgrounds are built alike, each with one size of three items, so the
        // outcome does not depend on which device is detected.
        foreach (string device in new[] { "iPad", "iPhone" })
        {
            ActionPanelBackgroundDataHolder holder = Child<ActionPanelBackgroundDataHolder>(panel.transform, device);
            ActionPanelBackgroundData size = Child<ActionPanelBackgroundData>(holder.transform, device + " Size");
            size.PositionHorizontal = new AnimationCurve();
            size.NumberOfItems = 3;
            size.NumberOfItemsHolderSwap = 3;
            holder.Sizes = new List<ActionPanelBackgroundData> { size };
            if (device == "iPad") panel.IPadBackground = holder; else panel.IPhoneBackground = holder;
        }
        panel.Arrow = new GameObject("Arrow");
        panel.ActionPanelOpen = new GameObject("Open");
        panel.ActionPanelOpen.SetActive(false);
        return shelf;
    }

    /// <summary>
    /// Puts the mouse on a world point as seen by the HUD camera and steps once; down true holds
    /// the button and false releases it.
    /// </summary>
    private void HudPress(Vector2 world, bool down)
    {
        Host.SetMouse(hud.WorldToScreenPoint(world), down);
        Host.Step();
    }

    /// <summary>
    /// Returns the index-th panel element in hierarchy order, and throws if the panel holds fewer.
    /// </summary>
    private ActionPanelElement Item(int index)
    {
        return panel.ElementHolder.GetComponentsInChildren<ActionPanelElement>()[index];
    }

    [Fact]
    public void DraggingThePanelUpScrollsItsItemsAndLettingGoSettlesOnAWholeItem()
    {
        Host.Build(() =>
        {
            PanelRoom("red", "blue", "green", "yellow", "black");
            // A pan strip at the panel's x 101.5, six units tall and centred on y 0, so presses
            // from y -1 to 0.2 all land on it.
            GameObject pan = new GameObject("Pan");
            pan.transform.SetParent(panel.transform, false);
            pan.transform.localPosition = new Vector3(1.5f, 0f, 0f);
            pan.transform.localScale = new Vector3(1f, 6f, 1f);
            pan.AddComponent<BoxCollider2D>();
            pan.AddComponent<ActionPanelPan>().Panel = panel;
        });
        // 2.5 seconds lets the panel slide in, after which item 0 sits at y -3.
        Host.StepSeconds(2.5f);
        Assert.Equal(-3f, Item(0).transform.position.y, 2);

        // Presses at y -1, then makes six held moves of 0.2 each up to y 0.2, 1.2 units in all.
        HudPress(new Vector2(101.5f, -1f), true);
        for (int i = 1; i <= 6; i++)
        {
            HudPress(new Vector2(101.5f, -1f + i * 0.2f), true);
        }
        Assert.Equal(-0.8f, panel.ItemTarget, 2);
        // On release and after 30 steps the fractional target of -0.8 has settled on the whole
        // item -1, and item 0 has risen one unit, from -3 to -2.
        HudPress(new Vector2(101.5f, 0.2f), false);
        Host.Step(30);

        Assert.Equal(-1f, panel.ItemTarget);
        Assert.Equal(-2f, Item(0).transform.position.y, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APanelThatHidesItsArrowSlidesTheTabOutWhenItFills()
    {
        SCR_ActionPanelArrow tab = null;
        Host.Build(() =>
        {
            // Only two spawns, fewer than the three items each background size shows.
            PanelRoom("red", "blue");
            GameObject tabObject = new GameObject("Tab");
            tabObject.AddComponent<TRIGGER_OnGlobalEvent>().EventName = "ActionPanelArrow";
            tab = tabObject.AddComponent<SCR_ActionPanelArrow>();
            tab.Animate = tabObject.AddComponent<SCR_AnimateNumber>();
            tab.Animate.Max = 2f;
        });
        // Two steps on, the panel has hidden its arrow; after 1.2 seconds more, the tab's local x
        // has reached its animation Max of 2.
        Host.Step(2);
        Assert.False(panel.Arrow.activeSelf);

        Host.StepSeconds(1.2f);
        Assert.Equal(2f, tab.transform.localPosition.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingACrayonInThePanelTellsTheListenersWhichItIs()
    {
        DrawingActionPanelNotify listener = null;
        Host.Build(() =>
        {
            // The custom element template sits at x -100, clear of the room around x 0 and of the
            // panel at x 100.
            GameObject cutter = Tappable("Crayon Element", new Vector2(-100f, 0f));
            ActionPanelElement element = cutter.AddComponent<ActionPanelElement>();
            element.Sprite = Child<SpriteRenderer>(cutter.transform, "Sprite");
            cutter.AddComponent<ACTION_ActionPanelNotify>();
            // PanelRoom builds the red and blue items and returns the shelf, whose custom element
            // becomes this template.
            PanelRoom("red", "blue").CustomPanelElement = element;
            listener = new GameObject("Crayon Listener").AddComponent<DrawingActionPanelNotify>();
        });
        Host.StepSeconds(2.5f);

        // Item 1 is blue, the second spawn name; pressing and releasing on it through the HUD
        // camera reports that name.
        Vector2 blue = Item(1).transform.position;
        HudPress(blue, true);
        HudPress(blue, false);
        Assert.Equal("blue", listener.PrefabName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DraggingTheOlderSliderSplitsTheTwoScissoredCamerasAtIt()
    {
        LegacyRevealSlider slider = null;
        Rigidbody2D rail = null;
        Host.Build(() =>
        {
            Room();
            Audio();
            // A kinematic rail body starting at (3, 2); the first step finds it moved to the knob
            // at (0, -4).
            rail = new GameObject("Rail").AddComponent<Rigidbody2D>();
            rail.isKinematic = true;
            rail.position = new Vector2(3f, 2f);
            GameObject knob = new GameObject("Slider");
            knob.transform.position = new Vector3(0f, -4f, 0f);
            knob.AddComponent<BoxCollider2D>();
            slider = knob.AddComponent<LegacyRevealSlider>();
            // The test adds neither the Rigidbody2D nor the SliderJoint2D, yet reads both right
            // after adding the slider; zero gravity keeps the knob on y -4.
            knob.GetComponent<Rigidbody2D>().gravityScale = 0f;
            knob.GetComponent<SliderJoint2D>().connectedBody = rail;
            slider.Data = data;
            slider.Left = Child<Camera>(null, "Left Camera").gameObject.AddComponent<Scissor>();
            slider.Right = Child<Camera>(null, "Right Camera").gameObject.AddComponent<Scissor>();
        });
        Host.Step();
        Camera left = slider.Left.GetComponent<Camera>();
        Camera right = slider.Right.GetComponent<Camera>();
        // The joint's max of 8 is half the 16-unit room. A left width of 0.5 is (0 + 8) / 16 for
        // the knob at x 0.
        Assert.Equal(new Vector2(0f, -4f), rail.position);
        Assert.Equal(8f, slider.GetComponent<SliderJoint2D>().limits.max);
        Assert.Equal(0.5f, left.rect.width, 3);

        // The drag to x 4 is held, not released, and 20 more steps let the knob settle between 3.5
        // and 4.5.
        Drag(new Vector2(0f, -4f), new Vector2(4f, -4f), 20, release: false);
        Host.Step(20);
        float x = slider.transform.position.x;
        Assert.InRange(x, 3.5f, 4.5f);
        // The split is the knob's share of the room: at x 4, (4 + 8) / 16 = 0.75 is both the left
        // width and the right rect's x, leaving 0.25 for the right width.
        Assert.Equal((x + 8f) / 16f, left.rect.width, 2);
        Assert.Equal((x + 8f) / 16f, right.rect.x, 2);
        Assert.Equal(1f - (x + 8f) / 16f, right.rect.width, 2);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// A camera that renders no layers (culling mask 0) at depth -1, carrying a Scissor whose rect
    /// the bar sets.
    /// </summary>
    private static Camera ClippedCamera(string name)
    {
        Camera camera = new GameObject(name).AddComponent<Camera>();
        camera.gameObject.AddComponent<Scissor>();
        camera.cullingMask = 0;
        camera.depth = -1f;
        return camera;
    }

    // The bar spans the screen from its left edge to 5 units short of its right (-8 to 3); panned, it clips both cameras.
    [Fact]
    public void PanningTheSliderBarClipsTheTwoCamerasAtIt()
    {
        SliderBar bar = null;
        Host.Build(() =>
        {
            Camera main = InputCamera(6f);
            // The bar gets its collider, the TouchScript pan gesture and the 2D transformer at
            // creation.
            GameObject go = new GameObject("Slider Bar", typeof(BoxCollider2D), typeof(TouchScript.Gestures.PanGesture),
                typeof(TouchScript.Behaviors.Transformer2D));
            bar = go.AddComponent<SliderBar>();
            bar.clippingCamera = ClippedCamera("Clipping Camera");
            bar.topLayerCamera = ClippedCamera("Top Layer Camera");
            bar.screenBoundsCamera = main;
            bar.sliderGraphic = new GameObject("Graphic");
            bar.slider = new GameObject("Knob");
        });
        Host.Step();
        // A clip width of 0 puts the bar at the left end of its span, -8.
        Assert.Equal(0f, bar.clippingCamera.rect.width, 2);

        // Dragging from -8 to -2.5 covers half of the 11-unit span: (-2.5 + 8) / 11 = 0.5, the
        // width both cameras receive.
        Drag(new Vector2(-8f, 0f), new Vector2(-2.5f, 0f), 10, release: false);
        Host.Step();
        Assert.Equal(-2.5f, bar.transform.position.x, 1);
        Assert.Equal(0.5f, bar.clippingCamera.rect.width, 2);
        Assert.Equal(0.5f, bar.topLayerCamera.rect.width, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOlderTrayShowsTheDevicesKeyAndSlidesOutAndBack()
    {
        SlideSideBar tray = null;
        Host.Build(() =>
        {
            GameObject panel = new GameObject("Panel", typeof(RectTransform));
            panel.transform.SetParent(Overlay().transform);
            // The panel starts at x -300 inside the overlay canvas; one step finds it at 0.
            panel.transform.position = new Vector3(-300f, 0f, 0f);
            tray = panel.AddComponent<SlideSideBar>();
            tray.rectTrans = panel.GetComponent<RectTransform>();
            // Both open buttons call OpenTray from the same screen point; only the one for the
            // detected device stays active.
            tray.openButton = UiButton(panel.transform, "Open", new Vector2(400f, 700f), tray.OpenTray);
            tray.keyButton = Child<Image>(panel.transform, "Key");
            tray.keyButton.gameObject.AddComponent<Animator>();
            tray.openButtonIphone = UiButton(panel.transform, "Open iPhone", new Vector2(400f, 700f), tray.OpenTray);
            tray.keyButtonIphone = Child<Image>(panel.transform, "Key iPhone");
            tray.keyButtonIphone.gameObject.AddComponent<Animator>();
        });
        Host.Step();
        // The detected device type picks which key and which open button the tray is using.
        bool phone = GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPhoneDevice;
        Image key = phone ? tray.keyButtonIphone : tray.keyButton;
        Assert.True(key.gameObject.activeSelf);
        Assert.False((phone ? tray.openButton : tray.openButtonIphone).gameObject.activeSelf);
        Assert.Equal(0f, tray.transform.position.x);

        Button open = phone ? tray.openButtonIphone : tray.openButton;
        // Pressing open starts the key-turn state at once. After 0.8 seconds the tray is at -300
        // and the key is back in Default, and a second press returns the tray to 0.
        PressUi(open);
        Assert.True(key.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(phone ? "KeyTurnIphone" : "KeyTurn"));
        Host.StepSeconds(0.8f);
        Assert.Equal(-300f, tray.transform.position.x, 1);
        Assert.True(key.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Default"));
        PressUi(open);
        Host.StepSeconds(0.8f);
        Assert.Equal(0f, tray.transform.position.x, 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLoadingSpinnerPointsAtTheClocksSecond()
    {
        LoadingScreen2 screen = null;
        Host.Build(() =>
        {
            screen = new GameObject("Loading Screen").AddComponent<LoadingScreen2>();
            screen.spinner = Child<Transform>(screen.transform, "Spinner").gameObject;
            screen.shouldSpin = true;
        });
        // The clock's second is read both before and after the step, so a second ticking over
        // during the step still matches one of them.
        int before = System.DateTime.Now.Second;
        Host.Step();
        int after = System.DateTime.Now.Second;

        float angle = screen.spinner.transform.localRotation.eulerAngles.z;
        // The angle plus the second times minutesToDegrees must wrap to 0 within 0.01 degrees.
        // Repeat(v + 180, 360) - 180 maps v into -180 to 180, so 0 and 360 both count. With a
        // factor of 6, second 15 would need z = 270, since 270 + 90 wraps to 0.
        Assert.Contains(new[] { before, after }, s => Mathf.Abs(Mathf.Repeat(angle + s * screen.minutesToDegrees + 180f, 360f) - 180f) < 0.01f);
    }
}
