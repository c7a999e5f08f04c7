/*
 * Checks that room state survives leaving and re-entering a room, a pause, a quit and a restart on
 * the same prefs folder. Scene builders registered with Host.RegisterScene run on each Enter, and
 * buttons are pressed with ExternalActivate instead of input. Data<T> adds the room's
 * persistent-data component and a Moon day/night button and stores both in fields, so after every
 * Enter the fields point at the newly built room. After each Host.Reset the tests register their
 * scenes again before entering one.
 */
using System.IO;
using UnityEngine;
using Xunit;

// What a room set is kept per user and home: it is back when the room is entered again, and after a restart.
public class PersistenceTests : WorldTest
{
    /// <summary>
    /// The scene builders reassign these fields on every load, so asserts after an Enter read the
    /// current room's objects, not ones from an earlier load.
    /// </summary>
    private PersistentData data;
    private GameObject cover, skyLight, goat, hat, stars;
    private TRIGGER_OnDirectEvent rope, moon, hatOn, goatOut;
    private Light lamp;
    private TimeOfDay time;

    /// <summary>
    /// Makes a GameObject with a direct-event trigger and an action of type T, letting set
    /// configure the action before use.
    /// </summary>
    private static TRIGGER_OnDirectEvent Button<T>(string name, System.Action<T> set = null) where T : ActionEvent
    {
        TRIGGER_OnDirectEvent button = new GameObject(name).AddComponent<TRIGGER_OnDirectEvent>();
        T action = button.gameObject.AddComponent<T>();
        if (set != null)
        {
            set(action);
        }
        return button;
    }

    private T Data<T>() where T : PersistentData
    {
        // Each room built this way also gets a Moon button, stored in moon.
        T added = new GameObject("Persistent Data").AddComponent<T>();
        data = added;
        moon = Button<ACTION_ToggleDayNight>("Moon");
        return added;
    }

    // The Ger outside, with its tent cover and a rope that takes it off or puts it on; inside, the sky shows through the open roof.
    private void RegisterGer()
    {
        // Rope toggles the tent cover; inside, SkyLight is expected active exactly when the cover
        // was last taken off.
        Host.RegisterScene("Ger Exterior", () =>
        {
            cover = new GameObject("Tent Cover");
            Data<SCR_GerExteriorPersistentData>().TentCover = cover;
            rope = Button<ACTION_Toggle>("Rope", a => a.Target = cover);
        });
        Host.RegisterScene("Ger Interior", () =>
        {
            skyLight = new GameObject("Sky Light");
            Data<SCR_GerInteriorPersistentData>().SkyLight = skyLight;
        });
    }

    // A room of the older kind: its day or night is a TimeOfDayData record, shown by the objects' TimeOfDayLIsteners.
    private void RegisterBrooklyn()
    {
        Host.RegisterScene("Brooklyn Exterior", () =>
        {
            GameObject view = new GameObject("Main Camera");
            view.tag = "MainCamera";
            view.transform.position = new Vector3(0f, 0f, -10f);
            // The room has its own orthographic main camera so the Sky can be tapped.
            view.AddComponent<Camera>().orthographic = true;
            GameObject sky = new GameObject("Sky", typeof(BoxCollider2D), typeof(TouchScript.Gestures.TapGesture));
            sky.AddComponent<TimeOfDayData>().data = new TimeData();
            lamp = new GameObject("Street Lamp").AddComponent<Light>();
            TimeOfDayLIstener listener = lamp.gameObject.AddComponent<TimeOfDayLIstener>();
            listener.isLight = true;
            // Each listener array holds a day value then a night value; at night the lamp is
            // expected at 0.3 intensity, range 4 and blue.
            listener.colors = new[] { Color.white, Color.blue };
            listener.lightIntensity = new[] { 1f, 0.3f };
            listener.lightRange = new[] { 10f, 4f };
            stars = new GameObject("Stars");
            // Stars are a night-only object: hidden by day, shown at night.
            stars.AddComponent<TimeOfDayLIstener>().nightProperty = true;
            time = sky.AddComponent<BrooklynTimeOfDay>();
            time.lightingObjects = new[] { lamp.gameObject, stars };
        });
    }

    private static void Enter(string scene)
    {
        // One step after loading lets the room's start-up code run before anything is checked.
        Host.LoadScene(scene);
        Host.Step();
    }

    [Fact]
    public void ARoomLeftAndEnteredAgainGetsItsStateBackAndItsHomeSharesIt()
    {
        RegisterGer();
        Enter("Ger Exterior");
        // Rope takes the cover off and Moon turns to night; ten seconds then pass outside.
        rope.ExternalActivate();
        moon.ExternalActivate();
        Host.StepSeconds(10f);

        Enter("Ger Interior");
        Assert.True(skyLight.activeSelf);
        // Moon sets the time near 200 and it grows by one a second, so ten seconds later the
        // interior reads about 210: the Ger's two rooms share the value.
        Assert.InRange(data.CurrentTimeOfDay, 210f, 211f);
        Host.StepSeconds(10f);

        Enter("Ger Exterior");
        Assert.False(cover.activeSelf);
        // Time kept running across the change of room: twenty seconds after Moon it reads about
        // 220.
        Assert.InRange(data.CurrentTimeOfDay, 220f, 221f);
        rope.ExternalActivate();

        Enter("Ger Interior");
        // Putting the cover back on outside closes the sky light inside.
        Assert.False(skyLight.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // The goat in the right-hand room puts on the hat and walks out to the left-hand room; later it walks back.
    [Fact]
    public void TheGoatTakesTheHatToTheOtherRoomAndComesBack()
    {
        Host.RegisterScene("Yemen First Floor Right", () =>
        {
            goat = new GameObject("Goat");
            hat = new GameObject("Hat On The Shelf");
            SCR_YemenFirstFloorRightPersistentData right = Data<SCR_YemenFirstFloorRightPersistentData>();
            right.goat = goat;
            right.hat = hat;
            // Hat sends setHatOnExternal to the right room's data; each room's door uses a
            // different action type tied to that room's data.
            hatOn = Button<ACTION_SendMessage>("Hat", a => { a.Target = right.gameObject; a.MethodName = "setHatOnExternal"; });
            goatOut = Button<Custom_GoatExit>("Door", a => a.persistentDataScript = right);
        });
        Host.RegisterScene("Yemen First Floor Left", () =>
        {
            goat = new GameObject("Goat");
            hat = new GameObject("Hat On The Goat");
            hat.transform.SetParent(goat.transform);
            // The left room's goat starts hidden; its data shows it once the goat has walked over.
            goat.SetActive(false);
            SCR_YemenFirstFloorLeftPersistentData left = Data<SCR_YemenFirstFloorLeftPersistentData>();
            left.goat = goat;
            left.hat = hat;
            goatOut = Button<Custom_SetGoatExitData>("Door", a => a.persistentDataScript = left);
        });

        Enter("Yemen First Floor Right");
        hatOn.ExternalActivate();
        goatOut.ExternalActivate();
        Enter("Yemen First Floor Left");
        Assert.True(goat.activeSelf);
        Assert.True(hat.activeSelf);

        Enter("Yemen First Floor Right");
        // Back in the right room, goat and shelf hat are both gone.
        Assert.False(goat.activeSelf);
        Assert.False(hat.activeSelf);

        Enter("Yemen First Floor Left");
        // The left door sends the goat back, so the right room shows it again.
        goatOut.ExternalActivate();
        Enter("Yemen First Floor Right");
        Assert.True(goat.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WhatAnotherUserOrAnotherHomeSavedIsNotRead()
    {
        // Values stored under another user's key prefix are planted first; the Ger still starts
        // near time 0 with the cover on, so they are not read.
        PlayerPrefs.SetFloat("otherUsergertimeOfDay", 250f);
        PlayerPrefs.SetInt("otherUsergertentCover", 0);
        RegisterGer();
        Host.RegisterScene("Yemen Roof Deck", () => Data<SCR_YemenRoofDeckPersistenceData>());
        Enter("Yemen Roof Deck");
        // Night set on the Yemen roof deck does not reach the Ger, another home, but is there
        // again on returning to the deck.
        moon.ExternalActivate();

        Enter("Ger Exterior");
        Assert.InRange(data.CurrentTimeOfDay, 0f, 1f);
        Assert.True(cover.activeSelf);

        Enter("Yemen Roof Deck");
        Assert.InRange(data.CurrentTimeOfDay, 200f, 201f);
    }

    // Without leaving the room: the player paused and then ended by the device, or quit, keeps what was set.
    [Fact]
    public void APauseOrAQuitInTheRoomKeepsItsStateForTheRestart()
    {
        RegisterGer();
        Enter("Ger Exterior");
        rope.ExternalActivate();
        // The pause is the only event before Reset starts a fresh world on the same folder, so the
        // cover state that reappears was saved by the pause.
        Host.Pause(true);
        Host.Reset(PrefsFolder);
        RegisterGer();
        Enter("Ger Exterior");
        Assert.False(cover.activeSelf);

        rope.ExternalActivate();
        // Quitting after putting the cover back saves as well, and leaves no GameObject behind.
        Host.Quit();
        Assert.Empty(Object.FindObjectsOfType<GameObject>());
        Assert.Empty(Host.Errors);
        Host.Reset(PrefsFolder);
        RegisterGer();
        Enter("Ger Exterior");
        Assert.True(cover.activeSelf);
    }

    // A restart is a fresh world on the same PlayerPrefs file; a fresh world on a new file (another install) shows that
    // nothing of the first run is kept in memory.
    [Fact]
    public void ARestartKeepsWhatWasSavedInThePlayerPrefsFile()
    {
        RegisterGer();
        RegisterBrooklyn();
        Enter("Ger Exterior");
        rope.ExternalActivate();
        moon.ExternalActivate();
        Enter("Brooklyn Exterior");
        Assert.Equal(1f, lamp.intensity);
        Assert.False(stars.activeSelf);
        // Tapping the sky turns Brooklyn to night and shows the stars.
        Tap(time.transform.position);
        Assert.True(stars.activeSelf);
        Enter("Scene Dashboard");

        // A reset on another folder reads none of this run's saves: cover on, no stars.
        Host.Reset(Path.Combine(PrefsFolder, "another install"));
        RegisterGer();
        RegisterBrooklyn();
        Enter("Ger Exterior");
        Assert.True(cover.activeSelf);
        Enter("Brooklyn Exterior");
        Assert.False(stars.activeSelf);

        // Back on the first folder, all is restored, down to the lamp's night values from its
        // listener arrays.
        Host.Reset(PrefsFolder);
        RegisterGer();
        RegisterBrooklyn();
        Enter("Ger Exterior");
        Assert.False(cover.activeSelf);
        Assert.InRange(data.CurrentTimeOfDay, 200f, 201f);
        Enter("Brooklyn Exterior");
        Assert.True(stars.activeSelf);
        Assert.Equal(0.3f, lamp.intensity);
        Assert.Equal(4f, lamp.range);
        Assert.Equal(Color.blue, lamp.color);
    }
}
