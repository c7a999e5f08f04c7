/*
 * Drives scene loads through Host's registered scene builders and checks the order of scenes,
 * fades and kept objects. RegisterLoadingScene gives the intermediate loading scene its loader and
 * screen. KeptCanvas builds a canvas marked SCR_PersistentSingleton and kept with
 * DontDestroyOnLoad. Tests start loads from an action, the dashboard button, the page receiver or
 * a hovered sidebar entry, then step and compare Application.loadedLevelName.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A load action fades out, passes through the loading scene and opens the room; the dashboard and back.
public class SceneFlowTests : WorldTest
{
    private static void RegisterLoadingScene()
    {
        // Registers how "HomesLoadingScene" is filled: a SceneLoader, and a HomesLoadingScreen
        // parent with three sprite windows as children.
        Host.RegisterScene("HomesLoadingScene", () =>
        {
            new GameObject("Loader").AddComponent<SceneLoader>();
            GameObject windows = new GameObject("Windows", typeof(HomesLoadingScreen));
            for (int i = 0; i < 3; i++)
            {
                new GameObject("Window", typeof(SpriteRenderer)).transform.SetParent(windows.transform);
            }
        });
    }

    // The canvas a room keeps across loads, with the sidebar "Panel" and its dashboard button.
    private static GameObject KeptCanvas(out CUSTOM_LoadDashboard dashboardButton)
    {
        GameObject canvas = new GameObject("iPad Canvas", typeof(SCR_PersistentSingleton));
        GameObject panel = new GameObject("Panel");
        panel.transform.SetParent(canvas.transform);
        // The sidebar's key button is an Image on a separate "Key" object.
        panel.AddComponent<CUSTOM_SlideSidebar>().keyButton = new GameObject("Key").AddComponent<Image>();
        dashboardButton = panel.AddComponent<CUSTOM_LoadDashboard>();
        dashboardButton.currentButton = panel.AddComponent<Button>();
        Object.DontDestroyOnLoad(canvas);
        return canvas;
    }

    [Fact]
    public void ALoadActionFadesOutThenShowsTheLoadingSceneThenTheRoom()
    {
        RegisterLoadingScene();
        Host.RegisterScene("Kitchen", () => new GameObject("Stove"));
        Host.LoadScene("IntroScene");
        GameObject button = new GameObject("MainMenu Kitchen");
        TRIGGER_OnDirectEvent tap = button.AddComponent<TRIGGER_OnDirectEvent>();
        button.AddComponent<ACTION_LoadScene>().SceneName = "Kitchen";

        tap.ExternalActivate();
        Host.Step(4);
        // Four steps in, the fade has been added to the button, but the scene has not changed yet.
        Assert.NotNull(button.GetComponent<FullscreenFade>());
        Assert.Equal("IntroScene", Application.loadedLevelName);
        Host.StepSeconds(0.15f);
        // After 0.15 s more, the loading scene is current, and six steps later the room is.
        Assert.Equal("HomesLoadingScene", Application.loadedLevelName);
        Host.Step(6);
        Assert.Equal("Kitchen", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Stove"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARoomFadesInAndItsFadeGoesAway()
    {
        GameObject fadeIn = new GameObject("Fade In");
        fadeIn.AddComponent<LevelFadeIn>();
        Host.Step(3);
        // After three steps the fade object still exists; within a further 0.5 s it has removed
        // itself.
        Assert.NotNull(GameObject.Find("Fade In"));
        Host.StepSeconds(0.5f);
        Assert.Null(GameObject.Find("Fade In"));
    }

    [Fact]
    public void TheKeptCanvasSurvivesRoomLoadsAndIsNotDoubled()
    {
        Host.RegisterScene("Kitchen", () =>
        {
            SelectCanvas select = new GameObject("Select Canvas").AddComponent<SelectCanvas>();
            select.IPhoneCanvas = new GameObject("iPhone Canvas", typeof(SCR_PersistentSingleton));
            select.IPadCanvas = new GameObject("iPad Canvas", typeof(SCR_PersistentSingleton));
        });
        Host.SetScreen(2048, 1536, 264);
        Host.LoadScene("Kitchen");
        // The one kept canvas present after the first load is the reference instance.
        SCR_PersistentSingleton kept = Object.FindObjectOfType<SCR_PersistentSingleton>();

        Application.LoadLevel("Kitchen");
        Host.Step();
        Application.LoadLevel("Kitchen");
        Host.Step();

        // Each reload builds both canvases again, yet afterwards the only SCR_PersistentSingleton
        // is still that first instance.
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<SCR_PersistentSingleton>()));
    }

    [Fact]
    public void TheDashboardButtonDropsTheKeptCanvasAndTheDashboardOpensItsRoom()
    {
        GameObject dashboardArt = null;
        Host.RegisterScene("Scene Dashboard", () =>
        {
            // The closure assigns the art when the dashboard scene is built, so the test can check
            // it after the load.
            dashboardArt = new GameObject("Dashboard Art");
            GameObject resume = new GameObject("Resume");
            resume.AddComponent<CUSTOM_LoadSceneFromDashboard>();
            ACTION_LoadSceneFromDashboard load = resume.AddComponent<ACTION_LoadSceneFromDashboard>();
            load.SceneName = "Kitchen";
            load.ToDestroy = new[] { dashboardArt };
        });
        Host.RegisterScene("Kitchen", () => new GameObject("Stove"));
        Host.LoadScene("Bedroom");
        CUSTOM_LoadDashboard dashboardButton = null;
        Host.Build(() => KeptCanvas(out dashboardButton));

        dashboardButton.LoadScene();
        Host.Step();
        // One step after the button is used, the dashboard is current and the kept canvas is gone.
        Assert.Equal("Scene Dashboard", Application.loadedLevelName);
        Assert.Null(Object.FindObjectOfType<SCR_PersistentSingleton>());
        Assert.NotNull(dashboardArt);

        Host.StepSeconds(1f);
        // Within a second, the dashboard's load has destroyed its ToDestroy art (it compares equal
        // to null) and opened the Kitchen.
        Assert.True(dashboardArt == null);
        Assert.NotNull(GameObject.Find("Stove"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WhenThePageOpensTheDashboardTheSidebarsLastRoomResumes()
    {
        ACTION_LoadSceneFromDashboard load = null;
        Host.RegisterScene("Scene Dashboard", () =>
        {
            GameObject resume = new GameObject("Resume");
            resume.AddComponent<CUSTOM_LoadSceneFromDashboard>();
            load = resume.AddComponent<ACTION_LoadSceneFromDashboard>();
            load.ToDestroy = new GameObject[0];
        });
        Host.RegisterScene("Kitchen", () => new GameObject("Stove"));
        // The kept canvas is built and stepped before the Kitchen loads, so it exists during that
        // load.
        Host.Build(() => KeptCanvas(out _));
        Host.Step();
        Host.LoadScene("Kitchen");
        WebGLReceiver page = new GameObject("Page").AddComponent<WebGLReceiver>();

        page.SetCurrentScene("Scene Dashboard");
        Host.Step();
        // Opening the dashboard from the page sets the resume action's scene to the room that was
        // open before, the Kitchen.
        Assert.Equal("Kitchen", load.SceneName);
        // One step later the Kitchen's Stove is gone, because the dashboard is current. Within a
        // second the Stove is back.
        Assert.Null(GameObject.Find("Stove"));
        Host.StepSeconds(1f);
        Assert.NotNull(GameObject.Find("Stove"));
    }
    [Fact]
    public void HoveringASidebarEntryFadesInTheAccentAndThenOpensItsRoom()
    {
        RegisterLoadingScene();
        External.DashboardSetColor("243, 161, 0");
        LoadSceneFromSidebar entry = null;
        LoadSceneFromSidebar disabled = null;
        Host.Build(() =>
        {
            Canvas canvas = Overlay();
            new GameObject("Panel").AddComponent<CUSTOM_ColorButton>();
            foreach (string room in new[] { "Kitchen", "Garden" })
            {
                Button button = UiButton(canvas.transform, room + " Entry", new Vector2(60f, room == "Kitchen" ? 600f : 500f));
                button.gameObject.AddComponent<CUSTOM_ColoredObject>();
                LoadSceneFromSidebar load = button.gameObject.AddComponent<LoadSceneFromSidebar>();
                load.sceneToLoad = room;
                load.backgroundImage = button.GetComponent<Image>();
                load.currentButton = button;
                load.autoLoadSceneOnRollover = true;
                // Only the Garden entry is disabled, so the Kitchen entry alone can open its room.
                load.disableButton = room == "Garden";
                (room == "Kitchen" ? ref entry : ref disabled) = load;
            }
        });
        Host.Step();
        // After one step, the disabled entry is not interactable and its image is gray.
        Assert.False(disabled.currentButton.interactable);
        Assert.Equal(Color.gray, disabled.currentButton.GetComponent<Image>().color);

        // The entry's transform position is used as the mouse point directly, without ScreenPoint.
        Vector2 onEntry = entry.transform.position;
        Host.SetMouse(onEntry, false);
        Host.StepSeconds(0.5f);
        // Half a second of hovering fades the background to alpha 0.55, to two decimals.
        Assert.Equal(0.55f, entry.backgroundImage.color.a, 2);
        Host.SetMouse(onEntry + new Vector2(200f, 0f), false);
        Host.Step();
        // Moving 200 pixels off the entry resets the background to white within one step.
        Assert.Equal(Color.white, entry.backgroundImage.color);

        Host.SetMouse(onEntry, false);
        // Hovering again for 1.3 s opens the room through the loading scene.
        Host.StepSeconds(1.3f);
        Assert.Equal("HomesLoadingScene", Application.loadedLevelName);
        Host.Step(6);
        Assert.Equal("Kitchen", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }
}
