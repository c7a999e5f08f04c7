/*
 * Runs the main HUD flows in a built world. The action panel slides in when the camera reaches a
 * panel area, and items dragged out of it spawn into the room. The reveal slider splits two
 * cameras and fires its open and close triggers. The tests also cover the settings sidebar with
 * its accent colour, sound and label toggles, the cog, and a HUD touch that must not reach the
 * room. Room fills data, manager and hud for the first two tests, while the others build their own
 * canvas or camera. Tests that read the dashboard colour set it through External first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The HUD over a room: the action panel, the reveal slider and the settings sidebar; a touch on a HUD
// button stays out of the room.
public class HudTests : WorldTest
{
    /// <summary>
    /// Set by Room and left null in tests that don't call it.
    /// </summary>
    private SetupData data;
    private CameraManager manager;
    private Camera hud;

    /// <summary>
    /// An orthographic camera at the given depth that receives input; it serves both as the HUD
    /// camera and as each reveal camera.
    /// </summary>
    private static Camera ReceivingCamera(string name, Vector3 position, float depth)
    {
        GameObject cameraObject = new GameObject(name);
        cameraObject.transform.position = position;
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.depth = depth;
        cameraObject.AddComponent<SCR_CameraReceiveInput>();
        return camera;
    }

    // A room: setup data and main area, the main camera that frames it, a HUD camera far to the side, and input.
    private void Room()
    {
        data = new GameObject("Setup").AddComponent<SetupData>();
        data.CameraTargetMain = Area("Room", Vector2.zero, new Vector2(16f, 12f));
        manager = InputCamera().gameObject.AddComponent<CameraManager>();
        manager.Data = data;
        // The HUD camera sits 100 units to the side at depth 1, away from the 16 by 12 room.
        hud = ReceivingCamera("HUD Camera", new Vector3(100f, 0f, -10f), 1f);
    }

    private static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child.AddComponent<T>();
    }

    /// <summary>
    /// One device background holding a single size of three items, with an empty position curve.
    /// </summary>
    private static ActionPanelBackgroundDataHolder Background(ActionPanel panel, string name)
    {
        ActionPanelBackgroundDataHolder holder = Child<ActionPanelBackgroundDataHolder>(panel.transform, name);
        ActionPanelBackgroundData size = Child<ActionPanelBackgroundData>(holder.transform, name + " Size");
        size.PositionHorizontal = new AnimationCurve();
        size.NumberOfItems = 3;
        size.NumberOfItemsHolderSwap = 3;
        holder.Sizes = new List<ActionPanelBackgroundData> { size };
        return holder;
    }

    [Fact]
    public void ReachingAnAreaWithAPanelSlidesItInAndDraggingAnItemSpawnsItIntoTheRoom()
    {
        // The screen is set before Build, so the later world and screen conversions run at 1024 by
        // 768.
        Host.SetScreen(1024, 768, 132);
        SCR_ActionPanelData shelf = null;
        ActionPanel panel = null;
        GameObject cup = null;
        TRIGGER_OnDirectEvent toNavigation = null;
        Host.Build(() =>
        {
            Room();
            new GameObject("Navigation").AddComponent<CameraTargetMainManager>().Data = data;
            cup = new GameObject("Cup");
            // The cup is the spawn template. It sits at x -100, away from the room and the panel,
            // with zero gravity.
            cup.transform.position = new Vector3(-100f, 0f, 0f);
            cup.AddComponent<BoxCollider2D>();
            cup.AddComponent<Rigidbody2D>().gravityScale = 0f;
            cup.AddComponent<SCR_InGameObject>();
            // The shelf area at (4, -3) carries one item: the cup with its loaded icon.
            shelf = Area("Shelf", new Vector2(4f, -3f), new Vector2(4f, 3f)).gameObject.AddComponent<SCR_ActionPanelData>();
            shelf.Data = new List<ActionPanelDataInternal> { new ActionPanelDataInternal { Preview = Resources.Load<Sprite>("Cup Icon"), Spawn = cup } };

            panel = new GameObject("Action Panel").AddComponent<ActionPanel>();
            panel.transform.position = new Vector3(100f, 0f, 0f);
            panel.MainCamera = manager;
            panel.HudCamera = hud;
            panel.PanelAnimate = panel.gameObject.AddComponent<SCR_AnimateNumber>();
            panel.PanelAnimate.Min = 8f;
            panel.PanelAnimate.Max = 0f;
            panel.PanelPivot = Child<Transform>(panel.transform, "Pivot").gameObject;
            panel.ElementHolder = Child<Transform>(panel.PanelPivot.transform, "Elements").gameObject;
            panel.IPadBackground = Background(panel, "iPad");
            panel.IPhoneBackground = Background(panel, "iPhone");
            panel.Arrow = new GameObject("Arrow");
            panel.ActionPanelOpen = new GameObject("Open");
            panel.ActionPanelOpen.SetActive(false);

            // A button whose direct event points the camera at the setup's navigation view.
            GameObject button = new GameObject("Navigation Button");
            toNavigation = button.AddComponent<TRIGGER_OnDirectEvent>();
            SetCameraFromSetupData look = button.AddComponent<SetCameraFromSetupData>();
            look.Data = data;
            look.Type = SetupDataCameraType.Navigation;
        });
        Host.Step(2);
        // Two steps on, the pivot sits at x 8, the PanelAnimate Min, with the panel hidden.
        Assert.Equal(8f, panel.PanelPivot.transform.localPosition.x);

        // Fires the navigation view and waits 60 steps, then taps the shelf so the camera targets
        // its area.
        toNavigation.ExternalActivate();
        Host.Step(60);
        Tap(shelf.transform.position);
        Assert.Same(shelf.GetComponent<SCR_CameraTargetArea>(), manager.Target);

        // After 2.5 seconds the pivot is at 0 (the Max) and holds exactly one element showing the
        // cup icon.
        Host.StepSeconds(2.5f);
        Assert.True(panel.PanelPivot.activeSelf);
        Assert.Equal(0f, panel.PanelPivot.transform.localPosition.x, 2);
        ActionPanelElement item = Assert.Single(panel.ElementHolder.GetComponentsInChildren<ActionPanelElement>());
        Assert.Equal("Cup Icon", item.Sprite.sprite.name);

        // Presses on the item through the HUD camera, then moves 300 pixels left while held; one
        // step later a copy has appeared.
        Vector2 press = hud.WorldToScreenPoint(item.transform.position);
        Host.SetMouse(press, true);
        Host.Step();
        Host.SetMouse(press - new Vector2(300f, 0f), true);
        Host.Step();
        // Single with a != cup throws if no copy, or more than one, was spawned; the copy keeps
        // the name Cup.
        GameObject spawned = Object.FindObjectsOfType<SCR_InGameObject>().Select(a => a.gameObject).Single(a => a != cup);
        Assert.Equal("Cup", spawned.name);
        // The copy's x matches the held pointer, mapped through the main camera, to one decimal
        // place.
        Vector3 pointer = manager.GetComponent<Camera>().ScreenToWorldPoint(press - new Vector2(300f, 0f));
        Assert.Equal(pointer.x, spawned.transform.position.x, 1);
        Assert.Empty(Host.Errors);
    }
    /// <summary>
    /// An inactive object switched on by ACTION_Toggle on the trigger's object, so seeing it active
    /// shows the trigger fired. It is named after the trigger's type.
    /// </summary>
    private static GameObject Lamp(Trigger trigger)
    {
        GameObject lamp = new GameObject(trigger.GetType().Name + " Lamp");
        lamp.SetActive(false);
        trigger.gameObject.AddComponent<ACTION_Toggle>().Target = lamp;
        return lamp;
    }

    [Fact]
    public void DraggingTheRevealSliderSplitsTheCamerasAndFiresOpenAndClose()
    {
        Host.SetScreen(1024, 768, 132);
        RevealSliderManager reveal = null;
        GameObject opened = null;
        GameObject closed = null;
        Host.Build(() =>
        {
            Room();
            reveal = new GameObject("Reveal").AddComponent<RevealSliderManager>();
            reveal.Data = data;
            reveal.Manager = manager;
            reveal.MasterCamera = manager.GetComponent<Camera>();
            reveal.RevealCameras = new List<RevealScissor>();
            // Two reveal cameras, left then right, both at the origin; each is also added to the
            // manager's slave cameras.
            for (int i = 0; i < 2; i++)
            {
                Camera camera = ReceivingCamera("Reveal Camera " + i, Vector3.zero, 0f);
                RevealScissor scissor = camera.gameObject.AddComponent<RevealScissor>();
                scissor.MasterCamera = reveal.MasterCamera;
                reveal.RevealCameras.Add(scissor);
                manager.SlaveCameras.Add(camera);
            }
            SCR_RevealSliderData place = new GameObject("Slider Place").AddComponent<SCR_RevealSliderData>();
            place.transform.position = new Vector3(0f, -4f, 0f);
            // Layer 21 is the reveal layer and layer 22 the far-right layer.
            place.RevealLayer = 1 << 21;
            place.FarRightLayer = 1 << 22;
            Custom_OnSliderOpen open = new GameObject("On Open").AddComponent<Custom_OnSliderOpen>();
            // The open and close triggers both watch edges at -4 and 4.
            open.rightEdge = 4f;
            open.leftEdge = -4f;
            opened = Lamp(open);
            Custom_OnSliderClose close = new GameObject("On Close").AddComponent<Custom_OnSliderClose>();
            close.rightEdge = 4f;
            close.leftEdge = -4f;
            closed = Lamp(close);
        });
        Host.Step(2);
        Camera left = reveal.RevealCameras[0].GetComponent<Camera>();
        Camera right = reveal.RevealCameras[1].GetComponent<Camera>();
        // Once the reveal runs, the master camera is off. ~((1 << 21) | (1 << 22)) clears bits 21
        // and 22, then the left camera adds back 21 and the right adds back 22.
        Assert.False(reveal.MasterCamera.enabled);
        Assert.Equal(~((1 << 21) | (1 << 22)) | (1 << 21), left.cullingMask);
        Assert.Equal(~((1 << 21) | (1 << 22)) | (1 << 22), right.cullingMask);
        // With the knob at x 0 the split is (0 + 8) / 16 = 0.5.
        Assert.Equal(0.5f, left.rect.width, 3);
        Assert.Equal(0.5f, right.rect.x, 3);

        // The knob is grabbed at x -0.5 and moved in six 64-pixel steps, 384 pixels. With 16 units
        // across 1024 pixels that is about 6 units, leaving it between 4 and 6, past the open edge
        // at 4.
        Vector2 knob = left.WorldToScreenPoint(new Vector3(-0.5f, -4f, 0f));
        Host.SetMouse(knob, true);
        Host.Step();
        for (int x = 1; x <= 6; x++)
        {
            Host.SetMouse(knob + new Vector2(x * 64f, 0f), true);
            Host.Step();
        }
        Host.Step(10);
        Host.SetMouse(knob + new Vector2(6 * 64f, 0f), false);
        Host.Step(2);
        // The rects follow the knob's new position; the open lamp is on and the close lamp is
        // still off.
        float slider = reveal.SliderElements[0].GetPosition();
        Assert.InRange(slider, 4f, 6f);
        Assert.Equal((slider + 8f) / 16f, left.rect.width, 2);
        Assert.Equal((slider + 8f) / 16f, right.rect.x, 2);
        Assert.True(opened.activeSelf);
        Assert.False(closed.activeSelf);

        // Moving the slider to the left fires the close trigger within one step. A width of 0.05
        // to 0.1 puts the knob between -7.2 and -6.4 by (x + 8) / 16.
        TRIGGER_OnDirectEvent toLeft = new GameObject("Close Slider").AddComponent<TRIGGER_OnDirectEvent>();
        toLeft.gameObject.AddComponent<Custom_MoveSliderToLeft>().leftEdgeOfScreen = -7f;
        toLeft.ExternalActivate();
        Host.Step();
        Assert.True(closed.activeSelf);
        Assert.Equal((reveal.SliderElements[0].GetPosition() + 8f) / 16f, left.rect.width, 2);
        Assert.InRange(left.rect.width, 0.05f, 0.1f);

        // Pulled up and on past the screen's left edge, the knob keeps to its rail at y -4 and stops at its limit (the room's
        // edge less the widget's half width), held and let go.
        Transform handle = reveal.SliderElements[0].transform;
        Vector2 grip = reveal.MasterCamera.WorldToScreenPoint(handle.position);
        Host.SetMouse(grip, true);
        Host.Step();
        for (int i = 1; i <= 20; i++)
        {
            Host.SetMouse(Vector2.Lerp(grip, new Vector2(0f, grip.y + 80f), i / 20f), true);
            Host.Step();
        }
        Host.Step(30);
        // The knob must sit exactly at (-6.6, -4) while held, and the same check one second after
        // release shows it stayed put.
        Assert.Equal(new Vector2(-6.6f, -4f), (Vector2)handle.position);
        Host.SetMouse(new Vector2(0f, grip.y + 80f), false);
        Host.StepSeconds(1);
        Assert.Equal(new Vector2(-6.6f, -4f), (Vector2)handle.position);
        Assert.Empty(Host.Errors);
    }
    // A sidebar button coloured with the accent while selected.
    private static CUSTOM_ColoredObject Coloured(Button button, bool selected)
    {
        CUSTOM_ColoredObject colored = button.gameObject.AddComponent<CUSTOM_ColoredObject>();
        colored.isSelected = selected;
        return colored;
    }

    [Fact]
    public void TheSidebarSlidesCyclesTheAccentColourAndTogglesSoundAndLabels()
    {
        // The dashboard accent starts as orange, 243, 161, 0, which is the value of orange below.
        External.DashboardSetColor("243, 161, 0");
        Color orange = new Color(243f / 255f, 161f / 255f, 0f);
        // The accent button's first press moves the accent to this blue.
        Color blue = new Color(30f / 255f, 193f / 255f, 214f / 255f);
        CUSTOM_SlideSidebar tray = null;
        Button key = null, accent = null, sound = null, labels = null;
        CUSTOM_ColoredObject soundColour = null;
        CUSTOM_ColoredObject labelColour = null;
        Host.Build(() =>
        {
            Canvas canvas = Overlay("iPad Canvas");
            canvas.gameObject.AddComponent<SCR_PersistentSingleton>();
            GameObject panel = new GameObject("Panel", typeof(RectTransform));
            panel.transform.SetParent(canvas.transform);
            panel.transform.position = new Vector3(-300f, 0f, 0f);
            // The tray starts at x -300, and one step finds it at 0.
            tray = panel.AddComponent<CUSTOM_SlideSidebar>();
            tray.rectTrans = panel.GetComponent<RectTransform>();
            key = tray.openButton = UiButton(panel.transform, "Key", new Vector2(400f, 700f), tray.OpenTray);
            tray.keyButton = key.GetComponent<Image>();
            key.gameObject.AddComponent<Animator>();
            tray.keyAnimName = "KeyTurn";
            CUSTOM_ColorButton colours = panel.AddComponent<CUSTOM_ColorButton>();
            accent = UiButton(panel.transform, "Colour", new Vector2(400f, 600f), () => colours.ChangeColor(true));
            sound = UiButton(panel.transform, "Sound", new Vector2(400f, 500f));
            CUSTOM_ToggleSound toggleSound = sound.gameObject.AddComponent<CUSTOM_ToggleSound>();
            soundColour = toggleSound.coloredObject = Coloured(sound, true);
            // The sound button has one listener; the labels button has two, its toggle and its
            // colour's OnClickUI.
            sound.onClick.AddListener(toggleSound.OnClick);
            labels = UiButton(panel.transform, "Labels", new Vector2(400f, 400f));
            CUSTOM_ToggleLanguages toggleLabels = labels.gameObject.AddComponent<CUSTOM_ToggleLanguages>();
            labelColour = toggleLabels.coloredObject = Coloured(labels, true);
            labels.onClick.AddListener(toggleLabels.OnClickButton);
            labels.onClick.AddListener(labelColour.OnClickUI);
        });
        Host.Step();
        Assert.Equal(0f, tray.transform.position.x);
        // The selected sound button shows the stored accent, orange.
        Assert.Equal(orange, soundColour.GetColor());

        PressUi(key);
        Host.StepSeconds(0.8f);
        Assert.Equal(-300f, tray.transform.position.x, 1);
        PressUi(key);
        Host.StepSeconds(0.8f);
        Assert.Equal(0f, tray.transform.position.x, 1);

        // One accent press turns both selected buttons blue and stores the colour with the
        // dashboard as "30,193,214", without spaces.
        PressUi(accent);
        Assert.Equal(blue, soundColour.GetColor());
        Assert.Equal(blue, labelColour.GetColor());
        Assert.Equal("30,193,214", External.DashboardGetColor());

        // Turning sound off pauses audio and turns its button white, and it stays white through an
        // accent press. Turning sound back on restores the current accent, the same colour the
        // labels button shows.
        PressUi(sound);
        Assert.True(AudioListener.pause);
        Assert.Equal(Color.white, soundColour.GetColor());
        PressUi(accent);
        Assert.Equal(Color.white, soundColour.GetColor());
        PressUi(sound);
        Assert.False(AudioListener.pause);
        Assert.Equal(labelColour.GetColor(), soundColour.GetColor());

        // The labels button behaves the same way, toggling LocalizationManager visibility along
        // with its colour.
        LocalizationManager manager = LocalizationManager.Instance;
        PressUi(labels);
        Assert.False(manager.IsVisible);
        Assert.Equal(Color.white, labelColour.GetColor());
        PressUi(labels);
        Assert.True(manager.IsVisible);
        Assert.Equal(soundColour.GetColor(), labelColour.GetColor());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARoomLoadTakesTheAccentTheDashboardStoredAndTheSidebarRemembersTheRoom()
    {
        External.DashboardSetColor("243, 161, 0");
        CUSTOM_SlideSidebar tray = null;
        CUSTOM_ColoredObject title = null;
        Host.Build(() =>
        {
            GameObject panel = new GameObject("Panel");
            tray = panel.AddComponent<CUSTOM_SlideSidebar>();
            tray.keyButton = Child<UnityEngine.UI.Image>(panel.transform, "Key");
            panel.AddComponent<CUSTOM_ColorButton>();
            title = Child<UnityEngine.UI.Text>(panel.transform, "Title").gameObject.AddComponent<CUSTOM_ColoredObject>();
            title.isStatic = true;
            // DontDestroyOnLoad keeps the panel across both loads, so the same tray and title are
            // checked after each.
            Object.DontDestroyOnLoad(panel);
        });
        Host.Step();

        // Loading Kitchen colours the title with the stored orange. Once the stored colour changes
        // to blue, loading HomesLoadingSceneDashboard recolours the title, and the tray records
        // Kitchen as the previous scene.
        Host.LoadScene("Kitchen");
        Assert.Equal(new Color(243f / 255f, 161f / 255f, 0f), title.GetColor());
        External.DashboardSetColor("30, 193, 214");
        Host.LoadScene("HomesLoadingSceneDashboard");
        Assert.Equal(new Color(30f / 255f, 193f / 255f, 214f / 255f), title.GetColor());
        Assert.Equal("Kitchen", tray.previousSceneName);
    }

    [Fact]
    public void TheCogShowsAndHidesTheTrayAndMovesItsDot()
    {
        CogAction cog = null;
        GameObject tray = null;
        RectTransform dot = null;
        Host.Build(() =>
        {
            Button button = UiButton(Overlay().transform, "Cog", new Vector2(980f, 720f));
            cog = button.gameObject.AddComponent<CogAction>();
            button.onClick.AddListener(cog.PressCog);
            tray = cog.trayObject = new GameObject("Tray");
            cog.interiorObjects = new GameObject("Interior");
            dot = cog.movingDot = new GameObject("Dot", typeof(RectTransform)).GetComponent<RectTransform>();
            // The dot starts at y 100, and one step finds it at -150.
            dot.anchoredPosition = new Vector2(0f, 100f);
        });
        Host.Step();
        Assert.Equal(-150f, dot.anchoredPosition.y);

        // Pressing the cog hides the tray and puts the dot at 100, and over 1.5 seconds the cog
        // turns to 180 degrees. A second press shows the interior again and returns the dot to
        // -150.
        PressUi(cog);
        Assert.False(tray.activeSelf);
        Assert.Equal(100f, dot.anchoredPosition.y);
        Host.StepSeconds(1.5f);
        Assert.Equal(180f, cog.transform.eulerAngles.z, 1);
        PressUi(cog);
        Assert.True(cog.interiorObjects.activeSelf);
        Assert.Equal(-150f, dot.anchoredPosition.y);
    }

    [Fact]
    public void ATouchOnAHudButtonPressesItAndNotTheRoomObjectUnderIt()
    {
        int presses = 0;
        GameObject clicked = null;
        Button button = null;
        Host.Build(() =>
        {
            Camera camera = InputCamera();
            // The new input manager is placed at (-20, -20), away from the ball and the button.
            new GameObject("_NewInputManager").AddComponent<_NewInputManager>().transform.position = new Vector3(-20f, -20f, 0f);
            GameObject ball = new GameObject("Ball");
            ball.transform.position = new Vector3(1f, 1f, 0f);
            ball.AddComponent<BoxCollider2D>();
            ball.AddComponent<SCR_InGameObject>();
            ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            ball.AddComponent<TRIGGER_OnClick>();
            clicked = new GameObject("Clicked");
            clicked.SetActive(false);
            ball.AddComponent<ACTION_Toggle>().Target = clicked;
            // The button sits on the screen point of the ball at (1, 1), so one touch lands on
            // both.
            button = UiButton(Overlay().transform, "Sound", camera.WorldToScreenPoint(new Vector3(1f, 1f, 0f)), () => presses++);
        });
        // InputManager.Instance is disabled before any stepping, so it plays no part in handling
        // the touch.
        InputManager.Instance.enabled = false;
        Host.Step(2);

        Vector2 at = button.transform.position;
        // The touch is held for 10 steps and then ended in place. The button counts exactly one
        // press, and the ball's toggle target stays off.
        Host.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
        Host.Step(10);
        Host.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
        Host.Step(3);
        Assert.Equal(1, presses);
        Assert.False(clicked.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
