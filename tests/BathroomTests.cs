/*
 * Tests that build small bathroom and cleaning scenes in code inside Host.Build, advance simulated
 * frames with Host.Step and Host.StepSeconds, and drive the pointer with Host.SetMouse or the
 * inherited Tap and Drag. Shared helpers place bare GameObjects at world points and hang particle
 * emitters on them as children. They also stop every particle system after building, so any later
 * isPlaying must come from gameplay code, and they hold or release the pointer over a world point.
 * Each test keeps its objects in locals captured by the Build callback and ends by requiring
 * Host.Errors to be empty, so any error logged during the run fails it.
 */
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

// Bathroom and cleaning — shower water and steam on the windows, the bath and its soap, the flush, sweeping, beating.
public class BathroomTests : WorldTest
{
    /// <summary>
    /// Makes an empty GameObject whose z is 0, since the Vector2 widens to a Vector3. A parent is
    /// attached after positioning; assigning transform.parent keeps the world position, so the
    /// child stays at the given point.
    /// </summary>
    private static GameObject Thing(string name, Vector2 at, GameObject parent = null)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = at;
        if (parent != null)
        {
            thing.transform.parent = parent.transform;
        }
        return thing;
    }

    private static ParticleSystem Particles(string name, GameObject parent)
    {
        // The emitter's object sits exactly on its owner's position and moves with it as a child.
        return Thing(name, parent.transform.position, parent).AddComponent<ParticleSystem>();
    }

    // The scene's particle systems do not play on awake: they wait until something plays them.
    private static void Built()
    {
        // FindObjectsOfType only returns active objects, so this stops what the built scene has
        // active; tests that assert isPlaying is false before acting rely on it.
        foreach (ParticleSystem particles in Object.FindObjectsOfType<ParticleSystem>())
        {
            particles.Stop();
        }
        Host.Step();
    }

    private static float AngleZ(GameObject thing)
    {
        float z = thing.transform.eulerAngles.z;
        // eulerAngles.z is reported in 0..360. This maps it to -180..180, so a slight tilt the
        // other way reads as -10 rather than 350, and range checks such as -50..50 work.
        return z > 180f ? z - 360f : z;
    }

    private static void Hold(Vector2 world, float seconds)
    {
        // The button stays down for the whole duration, so press and hold handlers keep receiving
        // a held pointer at that spot.
        Host.SetMouse(ScreenPoint(world), true);
        Host.StepSeconds(seconds);
    }

    private static void LetGo(Vector2 world)
    {
        // One step after release lets release handlers run before the caller asserts.
        Host.SetMouse(ScreenPoint(world), false);
        Host.Step();
    }

    // A shower in a tub between floor and ceiling: its handle at (3, 3) sends StartExternal when pressed and ReleaseExternal
    // when let go (or only the latter); the showerhead hangs at (0, 2).
    private static Shower Shower(bool pressToStart)
    {
        InputCamera(6);
        GameObject floor = Thing("Tub Floor", new Vector2(0, -4));
        floor.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        GameObject ceiling = Thing("Ceiling", new Vector2(0, 5));
        ceiling.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        GameObject handle = Thing("Shower Handle", new Vector2(3, 3));
        handle.AddComponent<BoxCollider2D>();
        // With pressToStart false only ReleaseExternal is wired, so a Tap sends nothing but the
        // release message; the hook test uses this.
        if (pressToStart)
        {
            handle.AddComponent<TRIGGER_OnDown>();
            ACTION_SendMessage start = handle.AddComponent<ACTION_SendMessage>();
            start.Target = handle;
            start.MethodName = "StartExternal";
        }
        handle.AddComponent<TRIGGER_OnRelease>();
        ACTION_SendMessage stop = handle.AddComponent<ACTION_SendMessage>();
        stop.Target = handle;
        stop.MethodName = "ReleaseExternal";
        // The Shower sits on the handle itself, the object both SendMessage actions target, so the
        // messages reach it.
        Shower shower = handle.AddComponent<Shower>();
        // The base starts at the handle's spot; the first test expects its localScale.x to reach
        // 1.3 while water runs and return to 1 after release.
        shower.basePosition = Thing("Shower Base", new Vector2(3, 3));
        shower.floor = floor.transform;
        shower.roof = ceiling.transform;
        GameObject head = Thing("Showerhead", new Vector2(0, 2));
        shower.target = head.transform;
        shower.turnOff = head.AddComponent<BoxCollider2D>();
        // Both emitters are children of the showerhead, so they follow it if it falls.
        shower.showerWater = Particles("Shower Water", head);
        shower.floorWater = Particles("Floor Water", head);
        return shower;
    }

    [Fact]
    public void HoldingTheShowerRunsWaterThenSteamFogsTheWindowsAndClearsAfterwards()
    {
        // Declared outside the Build lambda so the test can read what the callback created.
        Shower shower = null;
        ShowerSteam steam = null;
        Host.Build(() =>
        {
            shower = Shower(true);
            steam = Thing("Steam", new Vector2(0, 4)).AddComponent<ShowerSteam>();
            steam.shower = shower;
            steam.showerSteamParticles = Particles("Steam Particles", steam.gameObject);
            steam.windowSteam1 = new[] { Thing("Window Fog 1", new Vector2(-4, 3)) };
            steam.windowSteam2 = new[] { Thing("Window Fog 2", new Vector2(-3, 3)) };
            // The fog renderers start hidden; the steam component is expected to enable and later
            // disable them.
            steam.windowSteam1[0].AddComponent<SpriteRenderer>().enabled = false;
            steam.windowSteam2[0].AddComponent<SpriteRenderer>().enabled = false;
        });
        Built();
        Renderer fog1 = steam.windowSteam1[0].GetComponent<Renderer>();
        Renderer fog2 = steam.windowSteam2[0].GetComponent<Renderer>();

        // Timeline from the press: water and floor water run by 1 s with floorWater.maxParticles
        // at 10. Steam plays by 3 s, fog 1 shows between 3 and 5.5 s, fog 2 between 5.5 and 8 s,
        // and maxParticles reaches 1000 by 11 s.
        Hold(new Vector2(3, 3), 1);
        Assert.True(shower.isWaterOn);
        Assert.True(shower.showerWater.isPlaying && shower.floorWater.isPlaying);
        Assert.Equal(10, shower.floorWater.maxParticles);
        Assert.Equal(1.3f, shower.basePosition.transform.localScale.x, 3);
        Assert.False(steam.showerSteamParticles.isPlaying);
        Host.StepSeconds(2);
        Assert.True(steam.showerSteamParticles.isPlaying);
        Assert.False(fog1.enabled);
        Host.StepSeconds(2.5f);
        Assert.True(fog1.enabled);
        Assert.False(fog2.enabled);
        Host.StepSeconds(2.5f);
        Assert.True(fog2.enabled);
        Host.StepSeconds(3);
        Assert.Equal(1000, shower.floorWater.maxParticles);

        // Let go: the water and steam stop and the base shrinks back; the windows clear one after the other.
        LetGo(new Vector2(3, 3));
        Assert.False(shower.isWaterOn);
        Assert.False(shower.showerWater.isPlaying || shower.floorWater.isPlaying);
        Assert.Equal(1f, shower.basePosition.transform.localScale.x, 3);
        // Steam particles are only required to stop one step after release, not on the release
        // step itself.
        Host.Step();
        Assert.False(steam.showerSteamParticles.isPlaying);
        // Fogging clears in reverse order: fog 2 within 5.2 s, fog 1 only some 2.5 s later.
        Host.StepSeconds(5.2f);
        Assert.False(fog2.enabled);
        Assert.True(fog1.enabled);
        Host.StepSeconds(2.5f);
        Assert.False(fog1.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AShowerheadOffItsHookFallsToTheFloorWhenTheShowerIsLetGo()
    {
        Shower shower = null;
        ShowerheadSnap hook = null;
        Host.Build(() =>
        {
            // The trigger hook sits where the showerhead starts, so the head begins on its hook.
            hook = Thing("Hook", new Vector2(0, 2)).AddComponent<ShowerheadSnap>();
            hook.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            shower = Shower(false);
            shower.shower = hook;
            // Kinematic, so the head hangs in place until the shower code changes that.
            shower.target.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        });
        Built();

        // On its hook it stays up; pulled off to the side, it drops onto the floor (top at -3.5) and stays there.
        Tap(new Vector2(3, 3));
        Host.StepSeconds(1);
        Assert.Equal(2f, shower.target.position.y, 3);
        // MovePosition on a kinematic body applies at a physics step, so two steps pass before
        // checking the head has left the hook's trigger.
        shower.target.GetComponent<Rigidbody2D>().MovePosition(new Vector2(-2, 1));
        Host.Step(2);
        Assert.False(hook.snapped);
        // The head's default 1×1 box rests on a floor top of -4 + 0.5 = -3.5, so its centre should
        // settle at -3.5 + 0.5 = -3.
        Tap(new Vector2(3, 3));
        Host.StepSeconds(2);
        Assert.Equal(-3f, shower.target.position.y, 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheBathTurnsWaterAndBubblesOnAndOffAndTheSoapFollowsIt()
    {
        Bathtub bath = null;
        Soap soap = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject tub = Thing("Bathtub", new Vector2(0, -2));
            tub.AddComponent<BoxCollider2D>().size = new Vector2(6, 2);
            tub.AddComponent<TapGesture>();
            bath = tub.AddComponent<Bathtub>();
            bath.water = Particles("Bath Water", tub);
            bath.bubbles = Particles("Bubbles", tub);
            soap = Thing("Soap", new Vector2(4, 0)).AddComponent<Soap>();
            soap.bath = bath;
            soap.soapContainer = Thing("Soap Dish", new Vector2(4, 0));
            // The dish uses a 3D BoxCollider, which is why the test reads it through Collider
            // rather than Collider2D.
            soap.soapContainer.AddComponent<BoxCollider>();
            soap.particles = new[] { Particles("Soap Suds", soap.gameObject) };
        });
        Built();
        // The dish collider is expected to be off while the bath is off.
        Assert.False(soap.soapContainer.GetComponent<Collider>().enabled);

        // (1, -2) lies inside the tub's 6×2 box centred at (0, -2), which spans x -3..3 and y
        // -3..-1.
        Tap(new Vector2(1, -2));
        Host.Step();
        Assert.True(bath.water.isPlaying && bath.bubbles.isPlaying);
        Assert.True(soap.soapContainer.GetComponent<Collider>().enabled);
        // Suds are started by hand so the next tap can be checked to stop them as the bath turns
        // off.
        soap.particles[0].Play();

        Tap(new Vector2(1, -2));
        Host.Step();
        Assert.False(bath.water.isPlaying || bath.bubbles.isPlaying);
        Assert.False(soap.soapContainer.GetComponent<Collider>().enabled);
        Assert.False(soap.particles[0].isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClickingTheToiletHandleTipsItAndFlushes()
    {
        GameObject handle = null;
        AudioSource flush = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject tank = Thing("Toilet Tank", new Vector2(0, 0));
            // The handle's flush component gets the tank's direct-event trigger, so a click on the
            // handle reaches the tank's audio action.
            TRIGGER_OnDirectEvent onFlush = tank.AddComponent<TRIGGER_OnDirectEvent>();
            tank.AddComponent<ACTION_PlayAudio>();
            flush = tank.GetComponent<AudioSource>();
            flush.clip = Resources.Load<AudioClip>("Flush");
            handle = Thing("Toilet Handle", new Vector2(2, 1));
            handle.AddComponent<BoxCollider2D>();
            handle.AddComponent<TRIGGER_OnClick>();
            handle.AddComponent<CUSTOM_FlushToilet>().OnFlush = onFlush;
        });
        Built();

        Tap(new Vector2(2, 1));
        // The flush sound must already be playing on the tap's own step.
        Assert.True(flush.isPlaying);
        Host.StepSeconds(0.4f);
        // The handle tilts to between 20° and 45° by 0.4 s and is back level by 1.4 s.
        Assert.InRange(AngleZ(handle), 20f, 45f);
        Host.StepSeconds(1);
        Assert.Equal(0f, AngleZ(handle), 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBroomSweepsCrumbsAsideAndTheyAreGoneOnTheThirdSweep()
    {
        GameObject crumbs = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            // The floor's top is at -5 + 1 = -4, and the 0.4 box of crumbs centred at -3.8 has its
            // bottom at -4, resting on it.
            Thing("Floor", new Vector2(0, -5)).AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
            crumbs = Thing("Crumbs", new Vector2(0, -3.8f));
            crumbs.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
            // Crumbs stay kinematic until a sweep; the first sweep must make them dynamic.
            crumbs.AddComponent<Rigidbody2D>().isKinematic = true;
            crumbs.AddComponent<SCR_InGameObject>();
            // BroomName matches the broom object's name "Broom".
            crumbs.AddComponent<CUSTOM_Sweepable>().BroomName = "Broom";
            GameObject broom = Thing("Broom", new Vector2(-4, -2.5f));
            broom.AddComponent<BoxCollider2D>().size = new Vector2(1, 3);
            broom.AddComponent<SCR_InGameObject>();
        });
        Host.StepSeconds(1);
        Assert.True(crumbs.GetComponent<Rigidbody2D>().isKinematic);

        Drag(new Vector2(-4, -2.5f), new Vector2(4, -2.5f), 15, false);
        Host.StepSeconds(0.5f);
        Assert.False(crumbs.GetComponent<Rigidbody2D>().isKinematic);
        // The first left-to-right sweep must push the crumbs right of x 0.2.
        Assert.True(crumbs.transform.position.x > 0.2f, "crumbs at " + crumbs.transform.position);
        Drag(new Vector2(4, -2.5f), new Vector2(-4, -2.5f), 15, false);
        Assert.True(crumbs != null);
        Drag(new Vector2(-4, -2.5f), new Vector2(4, -2.5f), 15);
        // UnityEngine.Object's overloaded == reports a destroyed object as null, so this checks
        // the crumbs were destroyed on the third sweep.
        Assert.True(crumbs == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PressingTheBroomOrRugBeaterSwingsItAndLettingGoPutsItBack()
    {
        BroomAction broom = null;
        CUSTOM_HitByRugBeater beater = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject broomObject = Thing("Broom", new Vector2(-3, 0));
            broomObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 3);
            broomObject.AddComponent<PressGesture>();
            broomObject.AddComponent<ReleaseGesture>();
            broom = broomObject.AddComponent<BroomAction>();
            broom.particleSytem = Particles("Dust", broomObject);
            broom.snapToStartPosition = true;
            GameObject beaterObject = Thing("Rug Beater", new Vector2(3, 0));
            beaterObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 3);
            beaterObject.AddComponent<PressGesture>();
            beaterObject.AddComponent<ReleaseGesture>();
            beater = beaterObject.AddComponent<CUSTOM_HitByRugBeater>();
            beater.snapToStartPosition = true;
        });
        Built();

        // Two samples 0.3 s apart must differ and stay within ±50°, showing a swing rather than a
        // fixed tilt.
        Hold(new Vector2(-3, 0), 0.3f);
        float first = AngleZ(broom.gameObject);
        Host.StepSeconds(0.3f);
        Assert.InRange(AngleZ(broom.gameObject), -50f, 50f);
        Assert.NotEqual(first, AngleZ(broom.gameObject));
        Assert.True(broom.particleSytem.isPlaying);
        LetGo(new Vector2(-3, 0));
        Host.Step();
        // With snapToStartPosition set, the broom is back at exactly 0° one step after release and
        // its dust stops.
        Assert.Equal(0f, AngleZ(broom.gameObject));
        Assert.False(broom.particleSytem.isPlaying);

        Hold(new Vector2(3, 0), 0.3f);
        Assert.NotEqual(0f, AngleZ(beater.gameObject));
        LetGo(new Vector2(3, 0));
        Host.Step();
        Assert.Equal(0f, AngleZ(beater.gameObject));
        // The beater must also return to its start position exactly, not just its angle.
        Assert.Equal(new Vector3(3, 0, 0), beater.transform.position);
        Assert.Empty(Host.Errors);
    }

    // Tapping a dirty tile moves its Animator on; as it goes into a cleaner state the dirt overlay fades to that state's alpha.
    [Fact]
    public void CleaningAThingFadesItsDirtOverlayStateByState()
    {
        GameObject tile = null;
        SpriteRenderer dirt = null;
        Host.Build(() =>
        {
            InputCamera(6);
            tile = Thing("Tile", new Vector2(2, 1));
            tile.AddComponent<BoxCollider2D>();
            tile.AddComponent<Animator>().Play("dirty");
            tile.AddComponent<TapGesture>();
            tile.AddComponent<PlayAnimationOnTap>().triggerWord = "aThirdClean";
            dirt = Thing("Dirt", new Vector2(2, 1), tile).AddComponent<SpriteRenderer>();
            tile.AddComponent<CleaningObjectController>().dirtySprite = dirt;
        });
        Host.StepSeconds(0.5f);
        // A dirty tile shows the overlay fully opaque.
        Assert.Equal(1f, dirt.color.a);

        Tap(new Vector2(2, 1));
        // After the tap the overlay is at alpha 0.6; the "clean" trigger then brings it to 0
        // within one step.
        Assert.Equal(0.6f, dirt.color.a, 3);
        tile.GetComponent<Animator>().SetTrigger("clean");
        Host.Step();
        Assert.Equal(0f, dirt.color.a);
        Assert.Empty(Host.Errors);
    }
}
