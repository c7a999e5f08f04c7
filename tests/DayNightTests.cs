/*
 * Builds scenes of day/night components, advances simulated time and checks sun and moon objects,
 * ambient and sprite colours, lights, audio volumes, colliders and window renderers at chosen
 * points of the cycle. The times come from the stated cycle: 50 s is mid-day, 120 s is night, and
 * 320 s wraps to about 20 s into the next 300 s cycle. Flips come through a tap on a
 * TRIGGER_OnClick button, a TapGesture, TRIGGER_OnDirectEvent.ExternalActivate or a direct call on
 * the persistent data, and each is followed by a short wait for the fade. Colours are compared
 * with a summed tolerance because tweened values do not land exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Lights, colours, sounds and objects follow the time of day (a 100 s day, a 200 s night); a tap flips day and night.
public class DayNightTests : WorldTest
{
    private static T Add<T>(string name) where T : Component
    {
        // Each component gets its own GameObject with the given name.
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Sums the absolute red, green and blue differences and requires a total under 0.01; alpha is
    /// ignored.
    /// </summary>
    private static void AssertColor(Color expected, Color actual)
    {
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.01f,
            "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void TheRoomFollowsTheTimeOfDayAndATapFlipsDayAndNight()
    {
        GameObject sun = null, moon = null, button = null;
        SpriteRenderer wall = null, window = null;
        DayNight_TweenAudio sounds = null;
        Light dayLight = null, nightLight = null;
        // One night colour feeds the ambient, the wall and the night light, so a single value
        // checks all of them after the flip.
        Color night = new Color(0.1f, 0.1f, 0.4f);
        Host.Build(() =>
        {
            InputCamera();
            window = Add<SpriteRenderer>("Neighbour's Window");
            Custom_RandomSelectTextureOn neighbours = Add<Custom_RandomSelectTextureOn>("Neighbours");
            neighbours.textures = new[] { window };
            neighbours.DelayRange = 2;
            // The persistent data is given the neighbours list it switches on day/night changes.
            Add<SCR_BrooklynExteriorPersistentData>("Persistent Data").Neighbours = new[] { neighbours };
            sun = Add<DayNight_Toggle>("Sun").gameObject;
            moon = Add<DayNight_Toggle>("Moon").gameObject;
            moon.GetComponent<DayNight_Toggle>().VisibleTime = VisibleTime.Night;
            sun.GetComponent<DayNight_Toggle>().VisibleTime = VisibleTime.Day;
            Add<DayNight_TweenAmbientLight>("Ambient").NightColor = night;
            DayNight_TweenColor color = Add<DayNight_TweenColor>("Wall");
            color.NightColor = night;
            wall = color.GetComponent<SpriteRenderer>();
            sounds = Add<DayNight_TweenAudio>("Traffic");
            sounds.DayClip = Resources.Load<AudioClip>("Birds");
            sounds.NightClip = Resources.Load<AudioClip>("Crickets");
            DayNight_TweenTexture street = Add<DayNight_TweenTexture>("Street");
            street.GetComponent<SpriteRenderer>().sharedMaterial = Resources.Load<Material>("FadeTextureUnlit");
            street.NightTexture = Resources.Load<Texture2D>("Street At Night");
            DayNight_TweenLight lamp = Add<DayNight_TweenLight>("Lamp");
            dayLight = Add<Light>("Day Light");
            nightLight = Add<Light>("Night Light");
            nightLight.intensity = 0.2f;
            nightLight.color = night;
            nightLight.transform.position = new Vector3(0f, 4f, 0f);
            lamp.DayLight = dayLight;
            lamp.NightLight = nightLight;
            button = new GameObject("Moon Button");
            button.transform.position = new Vector3(3f, 2f, 0f);
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<TRIGGER_OnClick>();
            button.AddComponent<ACTION_ToggleDayNight>();
        });
        // 50 s is the middle of the 100 s day.
        Host.StepSeconds(50f);

        // The one enabled Light is captured once; after the flip that same object must carry the
        // night light's colour, intensity 0.2 and height 4.
        Light light = Object.FindObjectsOfType<Light>().Single(l => l.enabled);
        // Source 0 carries the day clip and source 1 the night clip; both keep playing while their
        // volumes cross over.
        AudioSource[] sources = sounds.GetComponents<AudioSource>();
        Assert.True(sun.activeSelf);
        Assert.False(moon.activeSelf);
        AssertColor(Color.white, RenderSettings.ambientLight);
        AssertColor(Color.white, wall.color);
        Assert.Equal(1f, light.intensity, 2);
        Assert.Equal(0f, light.transform.position.y, 2);
        Assert.Equal(1f, sources[0].volume, 2);
        Assert.Equal(0f, sources[1].volume, 2);
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);
        Assert.False(window.enabled);

        Tap(button.transform.position);
        // Three seconds after the tap the transition to night must be complete.
        Host.StepSeconds(3f);
        Assert.False(sun.activeSelf);
        Assert.True(moon.activeSelf);
        AssertColor(night, RenderSettings.ambientLight);
        AssertColor(night, wall.color);
        AssertColor(night, light.color);
        Assert.Equal(0.2f, light.intensity, 2);
        Assert.Equal(4f, light.transform.position.y, 2);
        Assert.Equal(0f, sources[0].volume, 2);
        Assert.Equal(1f, sources[1].volume, 2);
        Assert.True(window.enabled);

        // A second tap brings back the day, with the sun active and the window off.
        Tap(button.transform.position);
        Host.StepSeconds(3f);
        Assert.True(sun.activeSelf);
        Assert.False(window.enabled);
        Assert.Empty(Host.Errors);
    }

    private static DayNight_Accent Accent(string name, bool day)
    {
        DayNight_Accent accent = Add<DayNight_Accent>(name);
        accent.isDayAccent = day;
        // The clip is loaded from Resources under the accent's own name.
        accent.clip = Resources.Load<AudioClip>(name);
        // Equal minimum and maximum intervals make the accent repeat every 0.5 s.
        accent.minInterval = accent.maxInterval = 0.5f;
        return accent;
    }

    [Fact]
    public void AccentsSoundInTheirOwnTimeAndTheDaySoundIsMutedInTheTwilight()
    {
        PersistentData data = null;
        AudioSource owl = null, rooster = null;
        Custom_TweenDayNightAudioNoLoop ambience = null;
        Host.Build(() =>
        {
            data = Add<SCR_BrooklynDenPersistentData>("Persistent Data");
            owl = Accent("Owl", false).GetComponent<AudioSource>();
            rooster = Accent("Rooster", true).GetComponent<AudioSource>();
            ambience = Add<Custom_TweenDayNightAudioNoLoop>("Ambience");
        });
        // At 10 s the day source is at 0 and the night source is between 0.3 and 0.4.
        Host.StepSeconds(10f);
        AudioSource[] sources = ambience.GetComponents<AudioSource>();
        Assert.Equal(0f, sources[0].volume);
        Assert.InRange(sources[1].volume, 0.3f, 0.4f);

        // At 50 s the day source is at full volume; only the day accent (rooster) plays.
        Host.StepSeconds(40f);
        Assert.Equal(1f, sources[0].volume, 2);
        Assert.True(rooster.isPlaying);
        Assert.False(owl.isPlaying);

        // The flip is called directly on the persistent data; 3 s later the night source and the
        // owl are at full volume and the rooster is silent.
        data.FlipDayNight();
        Host.StepSeconds(3f);
        Assert.Equal(1f, sources[1].volume, 2);
        Assert.True(owl.isPlaying);
        Assert.Equal(1f, owl.volume);
        Assert.False(rooster.isPlaying);
    }

    [Fact]
    public void TheNightRunsPastTheEndOfTheCycleIntoTheNextDay()
    {
        SCR_AdobeExteriorPersistentData data = null;
        BoxCollider2D path = null;
        Host.Build(() =>
        {
            data = Add<SCR_AdobeExteriorPersistentData>("Persistent Data");
            data.nightRoofLight = new GameObject("Roof Light");
            Custom_DayNightTriggerArea area = Add<Custom_DayNightTriggerArea>("Garden Path");
            path = area.TriggerCollider = area.gameObject.AddComponent<BoxCollider2D>();
            area.ScenePersistentData = data;
        });
        // 120 s is past the 100 s day, so the roof light is on and the path collider is off.
        Host.StepSeconds(120f);
        Assert.True(data.nightRoofLight.activeSelf);
        Assert.False(path.enabled);

        // After 320 s the time reads about 20 (320 − 300), so it is day again.
        Host.StepSeconds(200f);
        Assert.InRange(data.CurrentTimeOfDay, 19f, 21f);
        Assert.False(data.nightRoofLight.activeSelf);
        Assert.True(path.enabled);
    }

    [Fact]
    public void ATapOnTheBrooklynSkySwapsTheDayAndNightPicturesAndTheOutdoorLight()
    {
        BrooklynDayNight sky = null;
        SpriteRenderer sun = null, moon = null;
        Light outdoor = null;
        Host.Build(() =>
        {
            InputCamera();
            outdoor = Add<Light>("Outdoor Light");
            sun = Add<SpriteRenderer>("Sun");
            moon = Add<SpriteRenderer>("Moon");
            // The sky is created with a BoxCollider2D and a TapGesture, so a tap at its position
            // reaches it.
            GameObject skyObject = new GameObject("Sky", typeof(BoxCollider2D), typeof(TouchScript.Gestures.TapGesture));
            // The sky's time data starts from a new TimeData.
            skyObject.AddComponent<TimeOfDayData>().data = new TimeData();
            sky = skyObject.AddComponent<BrooklynDayNight>();
            sky.outdoorLight = outdoor;
            sky.dayParent = new GameObject("Day");
            sky.nightParent = new GameObject("Night");
            sun.transform.SetParent(sky.dayParent.transform);
            moon.transform.SetParent(sky.nightParent.transform);
            sky.nightIntensity = 0.3f;
            sky.nightRange = 4f;
        });
        Host.Step();
        // After one frame only the day parent's sprite is shown.
        Assert.True(sun.enabled);
        Assert.False(moon.enabled);

        Tap(sky.transform.position);
        Assert.False(sun.enabled);
        Assert.True(moon.enabled);
        // The night intensity and range come from the values set above.
        Assert.Equal(0.3f, outdoor.intensity);
        Assert.Equal(4f, outdoor.range);
        Assert.False(sky.GetTimeOfDayData().isDayTime);

        Tap(sky.transform.position);
        Assert.True(sun.enabled);
        // The day intensity of 1 and range of 10 are not set in the test, so they come from the
        // component itself.
        Assert.Equal(1f, outdoor.intensity);
        Assert.Equal(10f, outdoor.range);
    }

    [Fact]
    public void ANeighboursLightComesOnSoonAfterNightFalls()
    {
        BrooklynNeighbors street = null;
        Host.Build(() =>
        {
            street = Add<BrooklynNeighbors>("Neighbours");
            street.neighbors = new GameObject[5];
            // Five houses with ten windows each give 50 window renderers.
            for (int i = 0; i < 5; i++)
            {
                street.neighbors[i] = new GameObject("House");
                for (int j = 0; j < 10; j++)
                    Add<SpriteRenderer>("Window").transform.parent = street.neighbors[i].transform;
            }
            street.initialDelay = 1f;
        });
        Host.StepSeconds(5f);
        street.isNight = true;
        Host.StepSeconds(1.2f);
        // 1.2 s after isNight is set, past the 1 s initialDelay, exactly one of all
        // SpriteRenderers in the scene is enabled.
        Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), r => r.enabled);
    }

    [Fact]
    public void TheAmbientColourActionEasesBetweenDayAndNight()
    {
        TRIGGER_OnDirectEvent tap = null;
        ACTION_ToggleGlobalAmbientColor ambient = null;
        Host.Build(() =>
        {
            tap = Add<TRIGGER_OnDirectEvent>("Switch");
            ambient = tap.gameObject.AddComponent<ACTION_ToggleGlobalAmbientColor>();
        });
        Host.Step();
        // Before any activation the ambient light equals DayColor.
        AssertColor(ambient.DayColor, RenderSettings.ambientLight);

        tap.ExternalActivate();
        // Three frames after the first activation the red channel is between 0.3 and 0.9, part-way
        // through the ease; after another second it is NightColor.
        Host.Step(3);
        Assert.InRange(RenderSettings.ambientLight.r, 0.3f, 0.9f);
        Host.StepSeconds(1f);
        AssertColor(ambient.NightColor, RenderSettings.ambientLight);

        // A second activation eases back to DayColor within one second.
        tap.ExternalActivate();
        Host.StepSeconds(1f);
        AssertColor(ambient.DayColor, RenderSettings.ambientLight);
    }

    [Fact]
    public void TweenDayNightFadesALightToNightHoldsItAndFadesBack()
    {
        TweenDayNight tween = null;
        Host.Build(() =>
        {
            tween = Add<TweenDayNight>("Street Lamp");
            tween.gameObject.AddComponent<Light>();
            tween.gameObject.AddComponent<SpriteRenderer>();
            tween.isLight = true;
            tween.isNightOn = true;
            tween.dayColor = Color.white;
            tween.nightColor = Color.blue;
            tween.dayIntensity = 1f;
            tween.nightIntensity = 0.25f;
            tween.dayDuration = 2f;
            tween.nightDuration = 2f;
            tween.nightStandStillTime = 3f;
            tween.dayStandStillTime = 3f;
        });
        // The Light and Renderer are read after Build, from the object set up as a light.
        Light light = tween.GetComponent<Light>();
        Renderer glow = tween.GetComponent<Renderer>();
        Host.StepSeconds(1f);
        // One second into the 2 s fade, intensity lies between 0.5 and 0.75; a straight line from
        // 1 to 0.25 would give 0.625.
        Assert.InRange(light.intensity, 0.5f, 0.75f);

        // At 3 s the fade to night has finished: blue, intensity 0.25 and the glow renderer on.
        Host.StepSeconds(2f);
        AssertColor(Color.blue, light.color);
        Assert.Equal(0.25f, light.intensity, 2);
        Assert.True(glow.enabled);

        // At 8 s the 3 s night hold (3–6 s) and the 2 s fade back (6–8 s) are over: white light
        // and the glow off.
        Host.StepSeconds(5f);
        AssertColor(Color.white, light.color);
        Assert.False(glow.enabled);
    }
}
