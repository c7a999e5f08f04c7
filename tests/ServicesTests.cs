/*
 * Checks what analytics, the page bridge and platform helpers emit, by reading
 * Amplitude.Instance's recorded events and the page scripts Host evaluated. PageEvents parses
 * every evaluated script as a newUnityEvent call that carries JSON. PageStates keeps only the
 * state strings of stateChange events, and Logged finds the single event of a given name. Tapped
 * builds an object with a direct-event trigger and an action, so a test can fire the action with
 * ExternalActivate and no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Analytics and the host page, the Android plugin with no Java runtime, mirror, video, snapshots and photos.
// The page's last state is static, so each test uses state names of its own.
public class ServicesTests : WorldTest
{
    public ServicesTests()
    {
        // xUnit makes a new instance for each test, so these clears run before every test on the
        // shared Amplitude.Instance.
        Amplitude.Instance.Events.Clear();
        Amplitude.Instance.UserProperties.Clear();
    }

    // What the page's newUnityEvent receives from each evaluated script, parsed as the page would.
    private static List<JsonElement> PageEvents()
    {
        // The Assert inside Select runs when ToList enumerates, once per evaluated script.
        return Host.ExternalEvals.Select(script =>
        {
            // Each script must be exactly this guarded call, or the test fails on it. Group 1 is
            // the quoted argument, still carrying the escapes the script string used.
            Match call = Regex.Match(script, "^if\\(typeof\\(newUnityEvent\\) != 'undefined'\\)\\{ newUnityEvent\\(\"(.*)\"\\); \\};$");
            Assert.True(call.Success, script);
            // Regex.Unescape undoes those backslash escapes before the JSON is parsed.
            return JsonDocument.Parse(Regex.Unescape(call.Groups[1].Value)).RootElement;
        }).ToList();
    }

    private static string[] PageStates()
    {
        return PageEvents().Where(e => e.GetProperty("event").GetString() == "stateChange")
            .Select(e => e.GetProperty("data").GetProperty("state").GetString()).ToArray();
    }

    private static Amplitude.LoggedEvent Logged(string name)
    {
        // Assert.Single fails on zero matches or on several, so each name must have been logged
        // exactly once.
        return Assert.Single(Amplitude.Instance.Events, e => e.Name == name);
    }

    private static T Tapped<T>(string name, out TRIGGER_OnDirectEvent tap) where T : Component
    {
        GameObject go = new GameObject(name);
        tap = go.AddComponent<TRIGGER_OnDirectEvent>();
        // Only the action is returned. The trigger comes back through out so the test can fire it.
        return go.AddComponent<T>();
    }

    [Fact]
    public void AnalyticsActionsLogTheirEventsWithTheirParameters()
    {
        Host.LoadScene("Farm Day");
        TRIGGER_OnDirectEvent cow = null, barn = null, plus = null, leave = null;
        Host.Build(() =>
        {
            // A scene holds an empty string where no parameter is given.
            ACTION_AnalyticsEvent plain = Tapped<ACTION_AnalyticsEvent>("Cow", out cow);
            plain.EventName = "Tap Cow";
            plain.ParameterName = string.Empty;
            ACTION_AnalyticsEvent withDoor = Tapped<ACTION_AnalyticsEvent>("Barn", out barn);
            withDoor.EventName = "Tap Barn";
            withDoor.ParameterName = "Door";
            withDoor.Parameter = "Open";
            Tapped<ACTION_AnalyticsPlusButton>("Plus", out plus);
            ACTION_AnalyticsEventLevel level = Tapped<ACTION_AnalyticsEventLevel>("Exit", out leave);
            level.EventNamePrepend = "Leave ";
            level.ParameterName = string.Empty;
            new GameObject("Setup").AddComponent<SetupData>();
        });
        Host.StepSeconds(6f);

        cow.ExternalActivate();
        barn.ExternalActivate();
        plus.ExternalActivate();
        leave.ExternalActivate();
        Host.Pause(false);

        Assert.Null(Logged("Tap Cow").Properties);
        Assert.Equal("Open", Logged("Tap Barn").Properties["Door"]);
        // The plus button logs the current scene name, "Farm Day", as its Scene property.
        Assert.Equal("Farm Day", Logged("Tap Plus Button").Properties["Scene"]);
        // The level event's name is "Leave " prepended to the scene name, giving "Leave Farm Day".
        Assert.Equal(".1", Logged("Leave Farm Day").Properties["Level Time"]);
        Assert.Equal("Google Play", Assert.Single(Amplitude.Instance.UserProperties)["Product Flavor"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnteringARoomIsLoggedAndItsStateReachesThePage()
    {
        Host.LoadScene("IntroScene");
        Tapped<ACTION_LoadScene>("MainMenu Button", out TRIGGER_OnDirectEvent tap).SceneName = "Fish Pond";
        tap.ExternalActivate();
        Host.Step(4);
        // The logged name is "Enter " plus the scene, and Method records the route: MainMenu here,
        // Sidebar below.
        Assert.Equal("MainMenu", Logged("Enter Fish Pond").Properties["Method"]);
        // The page state is the scene name with its space turned into an underscore: "Fish Pond"
        // becomes "Fish_Pond", just as "Barn Night" becomes "Barn_Night" below.
        Assert.Equal(new[] { "Fish_Pond" }, PageStates());

        LoadSceneFromSidebar entry = null;
        Host.Build(() =>
        {
            entry = new GameObject("Bedroom Entry").AddComponent<LoadSceneFromSidebar>();
            entry.currentButton = entry.gameObject.AddComponent<Button>();
            entry.sceneToLoad = "Bedroom";
        });
        entry.LoadScene();
        Host.Step();
        Assert.Equal("Sidebar", Logged("Enter Bedroom").Properties["Method"]);
        // One step after a sidebar load, the loading scene is already current.
        Assert.Equal("HomesLoadingScene", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OpeningTheSidebarAndReleasingASliderAreLoggedAndTheSliderTellsThePage()
    {
        Host.LoadScene("Barn Night");
        Button key = null;
        RevealSliderElement slider = null;
        Host.Build(() =>
        {
            new GameObject("Setup").AddComponent<SetupData>();
            GameObject panel = new GameObject("Panel", typeof(RectTransform));
            panel.transform.SetParent(Overlay().transform);
            panel.transform.position = new Vector3(-300f, 0f, 0f);
            CUSTOM_SlideSidebar sidebar = panel.AddComponent<CUSTOM_SlideSidebar>();
            sidebar.rectTrans = (RectTransform)panel.transform;
            // sidebar.OpenTray is the key button's handler, so PressUi on the key opens the tray.
            key = UiButton(panel.transform, "Key", new Vector2(400f, 700f), sidebar.OpenTray);
            sidebar.keyButton = key.GetComponent<Image>();
            sidebar.keyButton.gameObject.AddComponent<Animator>();
            GameObject sliderObject = new GameObject("Slider", typeof(BoxCollider2D), typeof(AudioSource));
            slider = sliderObject.AddComponent<RevealSliderElement>();
        });
        Host.Step();
        PressUi(key);
        // Opening the tray logs "Open Tray" with no properties.
        Assert.Null(Logged("Open Tray").Properties);

        // The slider's data marker, as the slider manager leaves it under the slider.
        GameObject data = new GameObject("Slider Data");
        data.transform.SetParent(slider.transform);
        data.AddComponent<SCR_RevealSliderData>().uniqueId = "2";
        // Releases at x 20 and at x 5 log 40 and 10 as "Percentage Of Screen", in that order.
        slider.transform.position = new Vector3(20f, 0f, 0f);
        slider.OnRelease();
        slider.transform.position = new Vector3(5f, 0f, 0f);
        slider.OnRelease();

        Assert.Equal(new object[] { 40, 10 }, Amplitude.Instance.Events.Where(e => e.Name == "Slider Release").Select(e => e.Properties["Percentage Of Screen"]));
        // The middle state joins the scene name, the marker's uniqueId "2" and "SliderOpen" with
        // underscores. After the second release the state returns to plain "Barn_Night".
        Assert.Equal(new[] { "Barn_Night", "Barn_Night_2_SliderOpen", "Barn_Night" }, PageStates());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATriggersStateChangeNameReachesThePageOnlyWhenTheStateChanges()
    {
        GameObject lamp = new GameObject("Lamp");
        lamp.SetActive(false);
        Tapped<ACTION_Toggle>("Switch", out TRIGGER_OnDirectEvent tap).Target = lamp;
        tap.stateChangeName = "Services_LampOn";

        tap.ExternalActivate();
        Assert.True(lamp.activeSelf);
        tap.ExternalActivate();
        // Two activations flip the lamp on and then off, yet the page receives the state name only
        // once.
        Assert.Equal(new[] { "Services_LampOn" }, PageStates());
    }

    [Fact]
    public void ThePageGetsStatesAndAnalyticsAsJsonWithTheirStringsEscaped()
    {
        // Quotes, backslashes and a newline must survive the escape-and-parse round trip
        // unchanged.
        BrareNexController.stateChangeEvent("Services \"Quoted\" \\ state");
        BrareNexController.analyticsLogEvent("Tap \"Big\" Cow", new Dictionary<string, object> { { "Count", 3 }, { "Note", "a\\b\nc" } });
        BrareNexController.analyticsLogEvent("Open", null);

        List<JsonElement> events = PageEvents();
        Assert.Equal("Services \"Quoted\" \\ state", events[0].GetProperty("data").GetProperty("state").GetString());
        JsonElement data = events[1].GetProperty("data");
        Assert.Equal("analytics", events[1].GetProperty("event").GetString());
        Assert.Equal("Tap \"Big\" Cow", data.GetProperty("name").GetString());
        // The integer 3 arrives as the string "3".
        Assert.Equal("3", data.GetProperty("properties").GetProperty("Count").GetString());
        Assert.Equal("a\\b\nc", data.GetProperty("properties").GetProperty("Note").GetString());
        // Null properties reach the page as an empty JSON object, not as null.
        Assert.Equal(JsonValueKind.Object, events[2].GetProperty("data").GetProperty("properties").ValueKind);
    }

    [Fact]
    public void TheAppLoadedMessageGoesOnceAndThePageAndTheDebugPanelAct()
    {
        // appLoaded goes once a process: no other test makes a receiver.
        BrareNexReceiver receiver = null;
        WebDebugPanel panel = null;
        Button push = null, close = null;
        Host.Build(() =>
        {
            receiver = new GameObject("BrareNexReceiver").AddComponent<BrareNexReceiver>();
            receiver.stateText = new GameObject("State Text").AddComponent<Text>();
        });
        Host.Step();
        Host.LoadScene("Second Room");
        Host.Build(() =>
        {
            // A second receiver in the next scene shares the same Text, so the text check holds
            // whichever receiver GameObject.Find returns.
            new GameObject("BrareNexReceiver").AddComponent<BrareNexReceiver>().stateText = receiver.stateText;
            GameObject debug = new GameObject("Debug Panel", typeof(RectTransform));
            debug.transform.SetParent(Overlay().transform, false);
            panel = debug.AddComponent<WebDebugPanel>();
            panel.stateInput = new GameObject("State Input").AddComponent<InputField>();
            push = UiButton(debug.transform, "Push", new Vector2(500f, 400f), panel.pushStateChange);
            close = UiButton(debug.transform, "Close", new Vector2(600f, 400f), panel.close);
        });
        Host.Step();

        GameObject.Find("BrareNexReceiver").SendMessage("DebugMessage", "hello from the page");
        GameObject.Find("BrareNexReceiver").SendMessage("ChangeScene", "{\"scene\":\"Kitchen\"}");
        panel.stateInput.text = "Services_Typed";
        PressUi(push);
        PressUi(close);

        Assert.Equal("hello from the page", receiver.stateText.text);
        // The ChangeScene payload is logged after "Change Scene:".
        Assert.Contains("Change Scene:{\"scene\":\"Kitchen\"}", Host.Logs);
        // There is exactly one appLoaded, even though two receivers were made, followed by the
        // state sent by Push.
        Assert.Equal(new[] { "appLoaded", "stateChange" }, PageEvents().Select(e => e.GetProperty("event").GetString()));
        Assert.Equal(new[] { "Services_Typed" }, PageStates());
        // Close deactivates the debug panel's object.
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void EachStateEventModeReportsAtItsMoment()
    {
        BrareNexStateEvent onEnable = null;
        Host.Build(() =>
        {
            onEnable = new GameObject("On Enable").AddComponent<BrareNexStateEvent>();
            // This object uses the default mode and fires once. Its enable is reported during
            // Build itself.
            onEnable.fireOnce = true;
            onEnable.stateKey = "Services_Enabled";
            BrareNexStateEvent onStart = new GameObject("On Start").AddComponent<BrareNexStateEvent>();
            onStart.fireOn = BrareNexStateEvent.SchoolStateEventFireOn.OnStart;
            onStart.stateKey = "Services_Started";
            BrareNexStateEvent onLoad = new GameObject("On Load").AddComponent<BrareNexStateEvent>();
            onLoad.fireOn = BrareNexStateEvent.SchoolStateEventFireOn.OnLevelLoad;
            onLoad.stateKey = "Services_Loaded";
            // This object is kept across the load so it is still there to report the level load.
            UnityEngine.Object.DontDestroyOnLoad(onLoad.gameObject);
        });
        Assert.Equal(new[] { "Services_Enabled" }, PageStates());
        Host.Step();
        // Disabling and re-enabling reports nothing more, because of fireOnce, so Services_Enabled
        // appears once in the final list.
        onEnable.gameObject.SetActive(false);
        onEnable.gameObject.SetActive(true);
        Host.LoadScene("Kitchen");

        // Services_Started follows the first step, and Services_Loaded follows the Kitchen load.
        Assert.Equal(new[] { "Services_Enabled", "Services_Started", "Services_Loaded" }, PageStates());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithNoJavaRuntimeThePluginFailsTheSubscriptionCheckNeverPassesAndTheLanguageFallsBack()
    {
        // Without a Java runtime the plugin calls throw, while the country and language fall back
        // to "us" and "en".
        Assert.ThrowsAny<Exception>(() => MyPlugin.unityValidateSubscription("com.example.app"));
        Assert.ThrowsAny<Exception>(() => MyPlugin.isAppInstalled("com.example.other"));
        Assert.Equal("us", CONTENT_LanguageCode.GetCountry());
        Assert.Equal("en", CONTENT_LanguageCode.GetDeviceLanguage());
    }

    [Fact]
    public void TheMirrorShowsTheFrontCameraAndATapSwapsBackToItsPicture()
    {
        MirrorEnable mirror = null;
        Renderer glass = null;
        Texture picture = new Texture2D(4, 4);
        Host.Build(() =>
        {
            glass = new GameObject("Mirror Glass").AddComponent<MeshRenderer>();
            glass.material.mainTexture = picture;
            GameObject frame = new GameObject("Mirror", typeof(TapGesture), typeof(PolyMesh));
            mirror = frame.AddComponent<MirrorEnable>();
            mirror.mirrorLocation = glass.gameObject;
        });
        Host.Step();
        // One step after setup, the glass shows a playing WebCamTexture in place of the picture.
        WebCamTexture camera = Assert.IsType<WebCamTexture>(glass.material.mainTexture);
        Assert.True(camera.isPlaying);
        Assert.Equal(new Vector2(-0.5f, -0.3f), mirror.GetComponent<PolyMesh>().uvPosition);

        // Each ExternalToggle swaps between the stored picture and the camera, and stops or starts
        // the camera to match.
        mirror.ExternalToggle();
        Assert.Same(picture, glass.material.mainTexture);
        Assert.False(camera.isPlaying);
        mirror.ExternalToggle();
        Assert.Same(camera, glass.material.mainTexture);
        Assert.True(camera.isPlaying);

        mirror.gameObject.SetActive(false);
        Host.Step();
        // Deactivation stops the camera after a step, while reactivation restarts it at once, with
        // no step.
        Assert.False(camera.isPlaying);
        mirror.gameObject.SetActive(true);
        Assert.True(camera.isPlaying);
        UnityEngine.Object.Destroy(mirror.gameObject);
        Host.Step(2);
        // Two steps after the mirror is destroyed, the camera texture has been destroyed too,
        // which Unity's null comparison shows.
        Assert.True(camera == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheVideoTextureIsCopiedOnceThePlayerPlays()
    {
        MediaPlayerCtrl player = new GameObject("Video").AddComponent<MediaPlayerCtrl>();
        MeshRenderer screen = new GameObject("Screen").AddComponent<MeshRenderer>();
        screen.gameObject.AddComponent<VideoCopyTexture>().m_srcVideo = player;
        Host.Step();
        // Before the player plays, the screen's material has no texture.
        Assert.Null(screen.material.mainTexture);

        player.Play();
        player.Pause();
        // After Play and Pause, one step copies the player's video texture to the screen.
        Host.Step();
        Assert.NotNull(player.GetVideoTexture());
        Assert.Same(player.GetVideoTexture(), screen.material.mainTexture);
    }

    [Fact]
    public void ASnapshotCopiesOnlyWhatDrawsAndTheNextCallRemovesIt()
    {
        GameObject toy = new GameObject("Toy", typeof(BoxCollider2D), typeof(Rigidbody2D));
        // The toy sits at depth z 5 with sortingOrder -5, so both values can be seen to change on
        // the copy.
        toy.transform.position = new Vector3(2f, 1f, 5f);
        toy.AddComponent<SpriteRenderer>().sortingOrder = -5;
        ACTION_Snapshot snapshot = Tapped<ACTION_Snapshot>("Shelf", out TRIGGER_OnDirectEvent tap);
        snapshot.Source = toy;
        snapshot.FlattenLayer = "Front";
        snapshot.MinOrderInLayer = 2;

        tap.ExternalActivate();
        Transform copy = snapshot.transform.Find("Holder (Generated)").GetChild(0);
        // The copy keeps x and y but gets z 0, and it sits under a generated "Holder (Generated)"
        // child of the snapshot.
        Assert.Equal(new Vector3(2f, 1f, 0f), copy.position);
        Host.Step();
        Assert.Null(copy.GetComponent<Collider2D>());
        Assert.Null(copy.GetComponent<Rigidbody2D>());
        Assert.Equal("Front", copy.GetComponent<SpriteRenderer>().sortingLayerName);
        // The order -5 is raised to MinOrderInLayer 2 on the FlattenLayer.
        Assert.Equal(2, copy.GetComponent<SpriteRenderer>().sortingOrder);
        // The source keeps its collider, so only the copy is stripped.
        Assert.NotNull(toy.GetComponent<Collider2D>());

        tap.ExternalActivate();
        // The second activation removes the holder, checked with no step in between.
        Assert.Null(snapshot.transform.Find("Holder (Generated)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRoomExitCaptureRunsOnceAPictureWasAddedAndTheRoomIsLeft()
    {
        int captures = 0;
        ScreenshotManager.TakeScreenCapture capture = () => captures++;
        // RoomExitCapture is static, so the handler is removed in finally to keep it from counting
        // in later tests.
        ScreenshotManager.RoomExitCapture += capture;
        try
        {
            ScreenshotManager screenshots = new GameObject("Screenshots").AddComponent<ScreenshotManager>();
            screenshots.LeavingRoom();
            Host.Step();
            // Leaving the room without any picture added produces no capture.
            Assert.Equal(0, captures);
            screenshots.PictureAdded();
            Host.Step(3);
            // Once a picture is added after leaving, three steps produce exactly one capture.
            Assert.Equal(1, captures);
        }
        finally
        {
            ScreenshotManager.RoomExitCapture -= capture;
        }
    }

    [Fact]
    public void TappingAPhotoFrameAsksForThePhotoLibrary()
    {
        TRIGGER_OnDirectEvent tap = null;
        Host.Build(() =>
        {
            ACTION_SelectPhotos photo = Tapped<ACTION_SelectPhotos>("Photo Frame", out tap);
            // Tapped adds no SpriteRenderer, so the test relies on ACTION_SelectPhotos bringing
            // one.
            photo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("common_blanksquare_256x256");
        });
        tap.ExternalActivate();
        // The tap is seen only through this log message.
        Assert.Contains("Touched on Photo", Host.Logs);
        Assert.Empty(Host.Errors);
    }
}
