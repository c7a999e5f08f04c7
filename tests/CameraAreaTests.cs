/*
 * Tests camera framing and the screen-dependent layout. Room makes setup data and an orthographic
 * main camera at z -10 with a CameraManager, Button wraps an action in a direct-event trigger to
 * fire with ExternalActivate, and the inherited Area creates target areas. The data, manager and
 * hud fields are shared by the helpers and the test within one test. Layout tests switch device
 * through reflection on private statics of Globals and GetDeviceType with StartOn. runDevice
 * records the run's own device on first use, and Dispose puts it back.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The camera eases to the area it is given; areas' enter and exit run; the HUD follows the area's flow type.
// The layout, sprites and sizes follow the screen's device.
public class CameraAreaTests : WorldTest
{
    private SetupData data;
    private CameraManager manager;
    private Camera hud;

    // A room as a scene holds it: its setup data with the main area, and the camera that frames it.
    private void Room(SCR_CameraTargetArea main)
    {
        data = new GameObject("Setup").AddComponent<SetupData>();
        data.CameraTargetMain = main;
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        cameraObject.AddComponent<Camera>().orthographic = true;
        manager = cameraObject.AddComponent<CameraManager>();
        manager.Data = data;
    }

    /// <summary>
    /// The action of type T is configured by set before the trigger is returned; firing that
    /// trigger runs the action.
    /// </summary>
    private static TRIGGER_OnDirectEvent Button<T>(System.Action<T> set) where T : ActionEvent
    {
        GameObject button = new GameObject(typeof(T).Name);
        TRIGGER_OnDirectEvent tap = button.AddComponent<TRIGGER_OnDirectEvent>();
        set(button.AddComponent<T>());
        return tap;
    }

    private Camera View
    {
        get { return manager.GetComponent<Camera>(); }
    }

    [Fact]
    public void TheCameraEasesToTheTargetAreaAndItsSizeAndTheAreaRunsItsActions()
    {
        Host.SetScreen(1024, 768, 132);
        SCR_CameraTargetArea closet = null;
        GameObject lamp = null;
        TRIGGER_OnDirectEvent look = null;
        Host.Build(() =>
        {
            Room(Area("Room", Vector2.zero, new Vector2(16f, 12f)));
            closet = Area("Closet", new Vector2(20f, 0f), new Vector2(4f, 3f));
            closet.TriggerOnSwitch = true;
            lamp = new GameObject("Lamp");
            lamp.SetActive(false);
            closet.gameObject.AddComponent<ACTION_Toggle>().Target = lamp;
            look = Button<ACTION_SetCameraTarget>(a => a.TargetArea = closet);
        });
        Host.Step();
        Assert.Equal(0f, View.transform.position.x, 3);
        // The 16×12 room fills a 4:3 screen exactly, so the size is half its height, 6.
        Assert.Equal(6f, View.orthographicSize, 3);

        look.ExternalActivate();
        // The closet has TriggerOnSwitch, and the lamp toggles on during activation itself, before
        // any step.
        Assert.True(lamp.activeSelf);
        Host.Step();
        // One step covers a tenth of each remaining distance: x goes 0 → 0 + 0.1 × 20 = 2, and
        // size 6 → 6 − 0.1 × (6 − 1.5) = 5.55, where 1.5 is half the closet's height of 3.
        Assert.Equal(2f, View.transform.position.x, 3);
        Assert.Equal(5.55f, View.orthographicSize, 3);
        Host.Step(100);
        Assert.Equal(20f, View.transform.position.x, 2);
        Assert.Equal(1.5f, View.orthographicSize, 2);
        Assert.Equal(-10f, View.transform.position.z);
    }

    [Theory]
    [InlineData(8f, 6f, CameraClamp.NeverShowPastMinimum, 2f, 0f)]
    [InlineData(8f, 6f, CameraClamp.NeverShowPastMaximum, -2f, 0f)]
    [InlineData(16f, 4f, CameraClamp.NeverShowPastMinimum, 0f, 2f)]
    [InlineData(16f, 4f, CameraClamp.NeverShowPastMaximum, 0f, -2f)]
    public void AnAreaOfAnotherShapeIsWidenedAndKeptAgainstTheEdgeItsClampNames(float width, float height, CameraClamp clamp, float x, float y)
    {
        // The screen is 2:1. An 8×6 area widens to 12×6, and keeping its left edge at -4 puts the
        // centre at 2 (or its right edge at 4 gives -2). A 16×4 area heightens to 16×8, and its
        // bottom at -2 gives y 2 (or its top gives -2).
        Host.SetScreen(1200, 600, 132);
        Host.Build(() =>
        {
            SCR_CameraTargetArea main = Area("Room", Vector2.zero, new Vector2(width, height));
            main.HorizontalViewLimit = clamp;
            main.VerticalViewLimit = clamp;
            Room(main);
        });
        Host.Step();

        Assert.Equal(x, View.transform.position.x, 3);
        Assert.Equal(y, View.transform.position.y, 3);
        Assert.Equal(System.Math.Max(height, width / 2f) / 2f, View.orthographicSize, 3);
    }

    [Fact]
    public void TheNavigationOverlayAreaShowsTheOverlaysAndItsHudGroup()
    {
        Host.SetScreen(1024, 768, 132);
        FlowButtons flow = null;
        NavigationOverlay overlay = null;
        TRIGGER_OnDirectEvent toNavigation = null;
        TRIGGER_OnDirectEvent toMain = null;
        Host.Build(() =>
        {
            Room(Area("Room", Vector2.zero, new Vector2(16f, 12f)));
            new GameObject("Navigation").AddComponent<CameraTargetMainManager>().Data = data;
            overlay = new GameObject("Overlay").AddComponent<NavigationOverlay>();
            overlay.Input = overlay.gameObject.AddComponent<BoxCollider2D>();
            overlay.Graphic = new GameObject("Overlay Graphic");
            overlay.Graphic.transform.SetParent(overlay.transform);
            flow = new GameObject("Flow Buttons").AddComponent<FlowButtons>();
            flow.CameraManager = manager;
            flow.Holder = new GameObject("Holder");
            flow.ButtonAnimate = flow.gameObject.AddComponent<SCR_AnimateNumber>();
            flow.MainTargetArea = Group("Main", flow);
            flow.NavigationOverlay = Group("Navigation", flow);
            flow.ActionPanel = Group("Panel", flow);
            flow.MainTargetAreaActionPanel = Group("Main Panel", flow);
            flow.Peek = Group("Peek", flow);
            flow.ExitToIntro = Group("Exit", flow);
            toNavigation = Button<SetCameraFromSetupData>(a => { a.Data = data; a.Type = SetupDataCameraType.Navigation; });
            toMain = Button<SetCameraFromSetupData>(a => { a.Data = data; a.Type = SetupDataCameraType.CameraTargetMain; });
        });
        Host.Step(2);
        Assert.True(flow.MainTargetArea.gameObject.activeSelf);
        Assert.False(overlay.Graphic.activeSelf);
        Assert.NotNull(GameObject.Find("Generated Border Left"));

        toNavigation.ExternalActivate();
        Host.Step(3);
        // Switching to navigation targets a generated area with this exact name.
        Assert.Equal("Navigation Overlay Camera Target Area (Generated)", manager.Target.name);
        Assert.True(overlay.Graphic.activeSelf);
        Assert.True(overlay.Input.enabled);
        Assert.True(flow.NavigationOverlay.gameObject.activeSelf);
        Assert.False(flow.MainTargetArea.gameObject.activeSelf);

        toMain.ExternalActivate();
        // The overlay graphic hides during the switch back, with no step needed.
        Assert.False(overlay.Graphic.activeSelf);
        Assert.Empty(Host.Errors);
    }

    private static FlowAreaData Group(string name, FlowButtons flow)
    {
        GameObject group = new GameObject(name);
        group.transform.SetParent(flow.Holder.transform);
        return group.AddComponent<FlowAreaData>();
    }

    [Fact]
    public void AnArrowGoesToItsPeekAreaWhichOpensTheNextRoom()
    {
        Host.SetScreen(1024, 768, 132);
        Host.RegisterScene("HomesLoadingScene", () => new GameObject("Loader").AddComponent<SceneLoader>());
        NavigationArrow right = null;
        NavigationArrow up = null;
        SCR_PeekAreaData peek = null;
        Host.Build(() =>
        {
            Room(Area("Room", Vector2.zero, new Vector2(16f, 12f)));
            GameObject peekObject = new GameObject("Peek Right");
            peekObject.AddComponent<BoxCollider2D>();
            peekObject.AddComponent<SpriteRenderer>();
            peek = peekObject.AddComponent<SCR_PeekAreaData>();
            peek.Direction = PeekAreaDirection.Right;
            peek.TargetLevelName = "Garden";
            right = Arrow("Right", PeekAreaDirection.Right);
            up = Arrow("Up", PeekAreaDirection.Up);
        });
        Host.Step();
        // With no peek area facing up, the up arrow's holder is hidden.
        Assert.False(up.transform.parent.gameObject.activeSelf);
        Assert.Equal(14f, peek.transform.position.x, 3);

        string room = Application.loadedLevelName;
        right.OnEvent();
        Host.StepSeconds(0.3f);
        // Resetting the target to the main area 0.3 s after the first press must keep the current
        // level loaded.
        manager.SetTarget(data.CameraTargetMain);
        Host.StepSeconds(1f);
        Assert.Equal(room, Application.loadedLevelName);

        right.OnEvent();
        // The second press targets the peek area at once, shows its sprite within 0.5 s and has
        // "Garden" loaded within 2 s.
        Assert.Same(peek.GetComponent<SCR_CameraTargetArea>(), manager.Target);
        Host.StepSeconds(0.5f);
        Assert.True(peek.GetComponent<SpriteRenderer>().enabled);
        Host.StepSeconds(1.5f);
        Assert.Equal("Garden", Application.loadedLevelName);
    }

    private static NavigationArrow Arrow(string name, PeekAreaDirection direction)
    {
        // The arrow is nested under a holder because the test checks the holder's activeSelf.
        GameObject holder = new GameObject(name + " Holder");
        GameObject arrow = new GameObject(name);
        arrow.transform.SetParent(holder.transform);
        NavigationArrow a = arrow.AddComponent<NavigationArrow>();
        a.Direction = direction;
        return a;
    }

    [Fact]
    public void WithNoPanelThePlusHidesAndTheMinusTakesItsPlaceAndNoneHidesTheMinus()
    {
        MinusButtonFlow minusFlow = null;
        GameObject plus = null;
        ACTION_LoadScene minusLoad = null;
        Host.Build(() =>
        {
            SetupData setup = new GameObject("Setup").AddComponent<SetupData>();
            // With "none" as the minus target, the minus button's load action object is expected
            // to be deactivated.
            setup.MinusButtonTargetScene = "none";
            MainTargetArea hud = new GameObject("Main HUD").AddComponent<MainTargetArea>();
            plus = hud.Plus = new GameObject("Plus");
            plus.transform.SetParent(hud.transform);
            plus.transform.localPosition = new Vector3(0f, 2f, 0f);
            hud.Minus = new GameObject("Minus");
            hud.Minus.transform.SetParent(hud.transform);
            hud.Minus.transform.localPosition = new Vector3(0f, -2f, 0f);
            minusFlow = hud.Minus.AddComponent<MinusButtonFlow>();
            minusFlow.Plus = plus;
            GameObject minusButton = new GameObject("Minus Button");
            minusButton.AddComponent<TRIGGER_OnDirectEvent>();
            minusLoad = minusButton.AddComponent<ACTION_LoadScene>();
            MinusTargetScene target = new GameObject("Minus Target").AddComponent<MinusTargetScene>();
            target.Data = setup;
            target.LoadScene = minusLoad;
        });
        Host.Step(2);

        Assert.False(plus.activeSelf);
        // With no panel the plus hides and the minus takes its local y of 2.
        Assert.Equal(2f, minusFlow.transform.localPosition.y);
        Assert.False(minusLoad.gameObject.activeSelf);
    }

    // The device is read once a run (Globals and GetDeviceType keep it), so a layout test starts a run on its device, and the
    // run's own device is put back after it.
    private object[] runDevice;

    /// <summary>
    /// Reads the private static fields that cache the device.
    /// </summary>
    private static FieldInfo Kept(System.Type type, string name)
    {
        return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
    }

    private void StartOn(int width, int height, float dpi, GetDeviceType.GeneralDeviceType general, GetDeviceType.DetailedDeviceType detailed)
    {
        GetDeviceType.GetGeneralDevice();
        // The ?? keeps the first snapshot, so a second StartOn in the same test, or the call from
        // Dispose, never overwrites the run's device.
        runDevice = runDevice ?? new[] { (object)Screen.width, Screen.height, Screen.dpi, GetDeviceType.GetGeneralDevice(), GetDeviceType.GetDetailedDevice() };
        Host.SetScreen(width, height, dpi);
        // Clearing iosType and setting both GetDeviceType caches makes the code under test use the
        // given device.
        Kept(typeof(Globals), "iosType").SetValue(null, null);
        Kept(typeof(GetDeviceType), "_generalDevice").SetValue(null, general);
        Kept(typeof(GetDeviceType), "_detailedDevice").SetValue(null, detailed);
    }

    public override void Dispose()
    {
        if (runDevice != null)
        {
            // Replays the recorded screen and device through StartOn before the base disposal.
            StartOn((int)runDevice[0], (int)runDevice[1], (float)runDevice[2], (GetDeviceType.GeneralDeviceType)runDevice[3], (GetDeviceType.DetailedDeviceType)runDevice[4]);
        }
        base.Dispose();
    }

    [Theory]
    [InlineData(1136, 640, 326f, GetDeviceType.GeneralDeviceType.iPhoneDevice, GetDeviceType.DetailedDeviceType.iPhone5, "Sofa@2x~iphone", 1.2f, 180f)]
    [InlineData(2048, 1536, 264f, GetDeviceType.GeneralDeviceType.iPadDevice, GetDeviceType.DetailedDeviceType.iPadRetina, "Sofa@2x~ipad", 0.8f, 230f)]
    [InlineData(1024, 768, 132f, GetDeviceType.GeneralDeviceType.iPadDevice, GetDeviceType.DetailedDeviceType.iPad, "Sofa~ipad", 0.8f, 115f)]
    [InlineData(1280, 800, 213f, GetDeviceType.GeneralDeviceType.noDevice, GetDeviceType.DetailedDeviceType.noDevice, "Sofa@2x~ipad", 0.8f, 230f)]
    public void TheLayoutFollowsTheScreensDevice(int width, int height, float dpi, GetDeviceType.GeneralDeviceType general,
        GetDeviceType.DetailedDeviceType detailed, string sprite, float buttonScale, float panelWidth)
    {
        StartOn(width, height, dpi, general, detailed);
        bool phone = general == GetDeviceType.GeneralDeviceType.iPhoneDevice;
        CUSTOM_SelectDisplay select = null;
        SwapSpritesForDevices sofa = null;
        ScalePlusMinusButtons buttons = null;
        SCR_AlignToScreenBounds edge = null;
        PinToScreen pin = null;
        ScreenPlacement corner = null;
        ResizePanel panel = null;
        CameraAspectOrthographic fit = null;
        Host.Build(() =>
        {
            data = new GameObject("Setup").AddComponent<SetupData>();
            data.CameraTargetMain = Area("Room", Vector2.zero, new Vector2(16f, 12f));
            hud = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
            hud.orthographic = true;
            hud.transform.position = new Vector3(0f, 0f, -10f);
            hud.gameObject.tag = "MainCamera";
            select = new GameObject("Display").AddComponent<CUSTOM_SelectDisplay>();
            select.ipadFolder = new GameObject("iPad Folder");
            select.ipadCanvas = new GameObject("iPad Canvas");
            select.iphoneFolder = new GameObject("iPhone Folder");
            select.iphoneCanvas = new GameObject("iPhone Canvas");
            new[] { select.ipadFolder, select.ipadCanvas, select.iphoneFolder, select.iphoneCanvas }.ToList().ForEach(a => a.SetActive(false));
            sofa = new GameObject("Sofa").AddComponent<SwapSpritesForDevices>();
            sofa.gameObject.AddComponent<SpriteRenderer>();
            sofa.spriteArray = new[] { "Sofa~ipad", "Sofa@2x~ipad", "Sofa@2x~iphone" }.Select(a => Resources.Load<Sprite>(a)).ToArray();
            buttons = new GameObject("Plus Minus").AddComponent<ScalePlusMinusButtons>();
            edge = new GameObject("Edge").AddComponent<SCR_AlignToScreenBounds>();
            pin = new GameObject("Pin").AddComponent<PinToScreen>();
            pin.HudCamera = hud;
            pin.Side = PinToScreenSide.Right;
            corner = new GameObject("Corner").AddComponent<ScreenPlacement>();
            corner.position = ScreenPosition.UpperRight;
            corner.pixelOffset = new Vector2(10f, 20f);
            panel = new GameObject("Panel Holder").AddComponent<ResizePanel>();
            panel.panelTransform = new GameObject("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
            fit = new GameObject("Fit").AddComponent<CameraAspectOrthographic>();
            fit.mainCamera = hud;
            fit.targetWidth = 16;
            fit.targetHeight = 9;
            fit.camAlign = CameraAspectOrthographic.CameraAlignment.Top;
        });
        Host.Step();

        // Every device that is not a phone, including noDevice, reports iPad.
        Assert.Equal(phone ? IOSType.iPhone : IOSType.iPad, External.GetIOSType());
        Assert.Equal(general == GetDeviceType.GeneralDeviceType.iPadDevice, select.ipadFolder.activeSelf && select.ipadCanvas.activeSelf);
        Assert.Equal(phone, select.iphoneFolder.activeSelf && select.iphoneCanvas.activeSelf);
        // The 1280×800 screen at 213 dpi with no device gets the retina iPad sprite.
        Assert.Equal(sprite, sofa.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(buttonScale, buttons.transform.localScale.x);
        Assert.Equal(panelWidth, panel.panelTransform.sizeDelta.x);
        Assert.Equal(phone, edge.gameObject.activeSelf);
        // The edge object sits at x -8 on every device, though it is only active on a phone.
        Assert.Equal(-8f, edge.transform.position.x);

        // Fitting 16:9 at a top alignment: on 1024×768 the ratio is 1.778 / 1.333 = 1.333, giving
        // size 6.667 and y = 5 − 6.667 = -1.667, which keeps the top at 5.
        float size = 5f * System.Math.Max(1f, (16f / 9f) / ((float)width / height));
        Assert.Equal(size, hud.orthographicSize, 3);
        Assert.Equal(5f - size, hud.transform.position.y, 3);
        Assert.Equal(width, hud.WorldToScreenPoint(pin.transform.position).x, 1);
        Vector3 cornerOnScreen = hud.WorldToScreenPoint(corner.transform.position);
        // The corner sits 10 pixels in from the right edge and 20 down from the top.
        Assert.Equal(width - 10f, cornerOnScreen.x, 1);
        Assert.Equal(height - 20f, cornerOnScreen.y, 1);
    }

    [Fact]
    public void ARoomWithNoMainAreaStartsWithoutAnError()
    {
        // Passing null leaves setup data with no main area.
        Room(null);
        Host.Step();
        Assert.Empty(Host.Errors);
    }

    // A mouse drag to the right over a second keeps turning the camera left.
    [Fact]
    public void DraggingTheMouseSidewaysKeepsTurningTheCamera()
    {
        CameraRotate turn = new GameObject("Camera").AddComponent<CameraRotate>();
        turn.rotateSpeed = 1000f;
        turn.smoothFactor = 10f;
        Host.Step();
        // Sixty held steps move the pointer from x 0 to 590. A yaw of 200..320 is a turn of -160°
        // to -40°, reported wrapped into 0..360.
        for (int x = 0; x < 600; x += 10)
        {
            Host.SetMouse(new Vector2(x, 100), true);
            Host.Step();
        }
        Assert.InRange(turn.transform.rotation.eulerAngles.y, 200f, 320f);
    }
}
