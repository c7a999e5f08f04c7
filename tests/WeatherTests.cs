/*
 * Tests the ambient scenery, each in a fresh WorldTest world: snow that fades with the weather
 * state, mist, background sounds and a flicker, holiday lights, a hanging light, two kinds of
 * clock, an eye and a swinging plant. Most tests run the host for a fixed number of frames or
 * seconds, sampling state as they go or checking it at the end. The weather test changes state by
 * calling ExternalActivate on the TRIGGER_OnDirectEvent components that share the cloud object
 * with CUSTOM_SetWeather. Several tests create their objects outside Host.Build and call Host.Step
 * directly.
 */
using System;
using System.Linq;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// Weather fades in and out; accents, lights, clocks, eyes and plants move.
public class WeatherTests : WorldTest
{
    /// <summary>
    /// Makes a sprite renderer on a new object at a world point with a starting colour. The tests
    /// mostly watch its alpha.
    /// </summary>
    private static SpriteRenderer Sprite(string name, Vector3 at, Color color)
    {
        GameObject go = new GameObject(name);
        go.transform.position = at;
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.color = color;
        return sprite;
    }

    /// <summary>
    /// Unity reports Euler angles in the range 0 to 360, which is why the clock test wraps its
    /// expected angles with Mathf.Repeat.
    /// </summary>
    private static float AngleZ(GameObject go)
    {
        return go.transform.localRotation.eulerAngles.z;
    }

    [Fact]
    public void SnowFadesInWhenTheWeatherTurnsAndOutWhenTheSunComesBack()
    {
        TRIGGER_OnDirectEvent snowing = null;
        TRIGGER_OnDirectEvent sunny = null;
        SpriteRenderer flakes = null;
        SpriteRenderer drift = null;
        Host.Build(() =>
        {
            new GameObject("Weather").AddComponent<CUSTOM_WeatherStates>();
            GameObject cloud = new GameObject("Cloud");
            snowing = cloud.AddComponent<TRIGGER_OnDirectEvent>();
            // The cloud carries two triggers and two CUSTOM_SetWeather components, one set to snow
            // and one to sun. The asserts expect activating snowing to bring snow and activating
            // sunny to bring back sun.
            cloud.AddComponent<CUSTOM_SetWeather>().ToWeather = WeatherStates.snow;
            sunny = cloud.AddComponent<TRIGGER_OnDirectEvent>();
            cloud.AddComponent<CUSTOM_SetWeather>().ToWeather = WeatherStates.sun;
            flakes = Sprite("Flakes", new Vector3(0, 2, 0), Color.clear);
            flakes.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            CUSTOM_FadeWeather fade = flakes.gameObject.AddComponent<CUSTOM_FadeWeather>();
            fade.stateFadeIn = WeatherStates.snow;
            fade.waitMax = 0.5f;
            // A fixed speed of 1 and a wait of at most 0.5 seconds let the fade reach its
            // TargetAlpha of 0.8 within the two seconds stepped below.
            fade.speedMin = fade.speedMax = 1;
            fade.TargetAlpha = 0.8f;
            fade.scaleUp = true;
            fade.moveUp = true;
            drift = Sprite("Drift", new Vector3(0, -3, 0), Color.clear);
            drift.gameObject.AddComponent<CUSTOM_Snow>().stateFadeIn = WeatherStates.snow;
        });
        Host.StepSeconds(2);
        Assert.Equal(0, flakes.color.a);

        snowing.ExternalActivate();
        Host.StepSeconds(2);
        // While snowing, the flakes reach alpha 0.8, grow from a scale of 0.2 to between 0.9 and
        // 1, and rise above their starting y of 2. The drift is only partly visible by this point.
        Assert.Equal(0.8f, flakes.color.a, 1);
        Assert.InRange(flakes.transform.localScale.x, 0.9f, 1f);
        Assert.True(flakes.transform.position.y > 2.1f);
        Assert.InRange(drift.color.a, 0.05f, 0.6f);

        sunny.ExternalActivate();
        Host.StepSeconds(2);
        // When the sun returns, the flakes go back to alpha 0 and scale 0 at their starting y of
        // 2, and the drift fades to almost nothing.
        Assert.Equal(0, flakes.color.a, 1);
        Assert.Equal(0, flakes.transform.localScale.x, 1);
        Assert.Equal(2, flakes.transform.position.y, 3);
        Assert.True(drift.color.a < 0.01f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MistAppearsRisesAwayAndComesBackWhereItBegan()
    {
        // The mist starts at alpha 0.9, which is the value it later fades back up to.
        SpriteRenderer mist = Sprite("Mist", new Vector3(1, -2, 0), new Color(1, 1, 1, 0.9f));
        mist.gameObject.AddComponent<CUSTOM_Mist>();
        Host.Step();
        // After one frame the mist is invisible. About five seconds later it is back at 0.9.
        Assert.Equal(0, mist.color.a);

        Host.StepSeconds(5.2f);
        Assert.Equal(0.9f, mist.color.a, 2);

        Host.StepSeconds(7);
        Assert.True(mist.transform.position.y > -1.9f);
        Assert.InRange(mist.color.a, 0.1f, 0.85f);

        // Eleven seconds later the mist is back at exactly its starting position with alpha 0.
        Host.StepSeconds(11);
        Assert.Equal(new Vector3(1, -2, 0), mist.transform.position);
        Assert.Equal(0, mist.color.a, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackgroundAccentsPlayNowAndThenAndAFlickerKeepsChanging()
    {
        GameObject street = new GameObject("Street");
        AudioClip[] clips = { Resources.Load<AudioClip>("car"), Resources.Load<AudioClip>("bird") };
        street.AddComponent<Custom_BackgroundAccents>().clips = clips;
        // The source is fetched after the accents component is added, so the test expects that
        // component to provide it.
        AudioSource source = street.GetComponent<AudioSource>();
        SpriteRenderer neon = Sprite("Neon", Vector3.zero, Color.white);
        neon.gameObject.AddComponent<Custom_ColorFlicker>();
        float first = 0;
        var alphas = new System.Collections.Generic.HashSet<float>();
        // Steps frame by frame until 20 seconds of game time. It notes when the first accent
        // starts playing and collects every alpha value the flicker shows.
        while (Time.time < 20)
        {
            Host.Step();
            // first is set only once, on the first frame the source is playing. The check for zero
            // stops later plays from moving it.
            first = first == 0 && source.isPlaying ? Time.time : first;
            alphas.Add(neon.color.a);
        }
        Assert.InRange(first, 3f, 9.1f);
        Assert.Contains(source.clip, clips);
        // The flicker must show more than 100 distinct alpha values, all between 0.3 and 1.
        Assert.True(alphas.Count > 100 && alphas.All(a => a >= 0.3f && a <= 1f));
    }

    [Fact]
    public void TheOutdoorSoundsPlayClipAfterClip()
    {
        GameObject street = new GameObject("Street");
        AudioSource source = street.AddComponent<AudioSource>();
        street.AddComponent<AudioExterior>().sounds = new[] { Resources.Load<AudioClip>("car") };
        Host.StepSeconds(2.5f);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void HolidayLightsChaseAlongTheStringAndATapChangesThePattern()
    {
        HolidayLight lights = null;
        var bulbs = new System.Collections.Generic.List<HolidayLightBlub>();
        Host.Build(() =>
        {
            lights = new GameObject("Lights").AddComponent<HolidayLight>();
            for (int i = 0; i < 5; i++)
            {
                HolidayLightBlub bulb = new GameObject("Bulb").AddComponent<HolidayLightBlub>();
                bulb.Bulb = bulb.gameObject.AddComponent<SpriteRenderer>();
                bulb.Glow = Sprite("Glow", Vector3.zero, Color.clear);
                bulbs.Add(bulb);
            }
            lights.Lights = bulbs;
        });
        // The pattern is set after Build, once the lights have started.
        lights.LightPattern = HolidayLightPattern.ChaseSingle;
        Assert.Equal("Foreground Interior", lights.GetComponent<LineRenderer>().sortingLayerName);
        var litInTurn = new System.Collections.Generic.List<int>();
        for (int frame = 0; frame < 150; frame++)
        {
            Host.Step();
            // In ChaseSingle no more than one bulb glows above 0.9 on any frame.
            Assert.True(bulbs.Count(b => b.Glow.color.a > 0.9f) <= 1);
            int lit = bulbs.FindIndex(b => b.Glow.color.a > 0.9f);
            // A bulb is added only when it differs from the last one recorded, so the list gives
            // the order of the chase. Its first five entries must be 0 to 4.
            if (lit >= 0 && (litInTurn.Count == 0 || litInTurn.Last() != lit))
            {
                litInTurn.Add(lit);
            }
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, litInTurn.Take(5));

        // OnEvent is expected to move the pattern on to ChaseMultiple, where at least three bulbs
        // glow at once.
        lights.OnEvent();
        Assert.Equal(HolidayLightPattern.ChaseMultiple, lights.LightPattern);
        Host.StepSeconds(1);
        Assert.True(bulbs.Count(b => b.Glow.color.a > 0.9f) >= 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHangingLightSwingsOnItsCord()
    {
        Rigidbody2D ball = null;
        Host.Build(() =>
        {
            GameObject mount = new GameObject("Light");
            mount.transform.position = new Vector3(0, 3, 0);
            GameObject shade = new GameObject("Shade");
            shade.transform.position = new Vector3(0, 1, 0);
            shade.AddComponent<CircleCollider2D>().radius = 0.3f;
            ball = shade.AddComponent<Rigidbody2D>();
            HangingLight light = mount.AddComponent<HangingLight>();
            light.Ball = ball;
            light.Cord = shade.AddComponent<HingeJoint2D>();
            // A hinge anchor 2 above the shade, which sits at y 1, puts the pivot at the mount's
            // point (0,3). Each frame the shade must therefore stay 2 units from that point, to
            // one decimal.
            light.Cord.anchor = new Vector2(0, 2);
        });
        float widest = 0;
        for (int frame = 0; frame < 100; frame++)
        {
            Host.Step();
            widest = Mathf.Max(widest, Mathf.Abs(ball.position.x));
            Assert.Equal(2, Vector2.Distance(ball.position, new Vector2(0, 3)), 1);
        }
        // Any sideways motion beyond 0.01 counts as a swing.
        Assert.True(widest > 0.01f, "swung " + widest);
    }

    [Fact]
    public void ClocksShowTheTime()
    {
        GameObject hour = new GameObject("Hour");
        GameObject minute = new GameObject("Minute");
        SCR_Clock clock = new GameObject("Clock").AddComponent<SCR_Clock>();
        // The new clock runs three hours ahead of UTC and is checked against DateTime.UtcNow.
        // ClockAnimate is checked against local time.
        clock.OffsetFromUTC = 3;
        clock.HourHand = hour;
        clock.MinuteHand = minute;
        GameObject oldHour = new GameObject("Old Hour");
        GameObject oldMinute = new GameObject("Old Minute");
        ClockAnimate old = new GameObject("Old Clock").AddComponent<ClockAnimate>();
        old.hours = oldHour;
        old.minutes = oldMinute;
        Host.Step();

        DateTime utc = DateTime.UtcNow;
        DateTime local = DateTime.Now;
        // As an example, at 14:30 UTC the hour hand is (14+3+0.5)/12*-360 = -525, which wraps to
        // 195. The minute hand is 30/60*-360 = -180, which wraps to 180. At a local time of 14:30
        // the old hour hand is 90-14.5*30 = -345, which wraps to 15.
        Assert.Equal(Mathf.Repeat((utc.Hour + 3 + utc.Minute / 60f) / 12f * -360f, 360), AngleZ(hour), 1);
        Assert.Equal(Mathf.Repeat(utc.Minute / 60f * -360f, 360), AngleZ(minute), 1);
        Assert.Equal(Mathf.Repeat(90 - (local.Hour + local.Minute / 60f) * 30f, 360), AngleZ(oldHour), 1);
        Assert.Equal(Mathf.Repeat(local.Minute * -6f, 360), AngleZ(oldMinute), 1);
    }

    [Fact]
    public void EyesLookTowardTheFinger()
    {
        GameObject eye = null;
        Host.Build(() =>
        {
            // The game camera: its scene holds its CameraData (of the Game type) before SCR_CameraReceiveInput wakes.
            GameObject camera = new GameObject("Game Camera");
            // This camera is left at the default orthographic size of 5.
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographic = true;
            camera.AddComponent<CameraData>().Type = CameraType.Game;
            camera.AddComponent<SCR_CameraReceiveInput>();
            new GameObject("InputManager").AddComponent<InputManager>();
            GameObject face = new GameObject("Face");
            face.transform.position = new Vector3(1, 1, 0);
            eye = new GameObject("Eye");
            eye.transform.parent = face.transform;
            eye.transform.localPosition = new Vector3(0.2f, 0, 0);
            eye.AddComponent<SCR_EyeFollow>();
        });
        Host.SetMouse(ScreenPoint(new Vector2(-4, 1)), false);
        Host.StepSeconds(2);
        // The face is at (1,1) and the eye rests 0.2 to its right, at 1.2. With the finger far to
        // the left at (-4,1), the eye ends at x 1.13, that is 0.07 toward the finger, with y
        // unchanged.
        Assert.Equal(1.13f, eye.transform.position.x, 2);
        Assert.Equal(1, eye.transform.position.y, 2);

    }

    [Fact]
    public void APanPushesASwingingPlantThatWay()
    {
        Rigidbody plant = null;
        Host.Build(() =>
        {
            InputCamera(5);
            GameObject leaves = new GameObject("Plant");
            leaves.AddComponent<BoxCollider>();
            plant = leaves.AddComponent<Rigidbody>();
            plant.useGravity = false;
            leaves.AddComponent<SimplePanGesture>();
            leaves.AddComponent<SwingingPlants>();
        });
        // A ten-frame drag to the left, never released, should push the plant left faster than 3
        // units a second. With gravity off, its vertical velocity stays 0.
        Drag(Vector2.zero, new Vector2(-2, 0), 10, false);
        Assert.True(plant.velocity.x < -3);
        Assert.Equal(0, plant.velocity.y);
    }
}
