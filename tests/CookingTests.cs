/*
 * Builds small Unity scenes of cooking props inside Host.Build, advances them by frames or
 * simulated seconds, drives them with Tap and Drag at world points, and asserts on sprite names,
 * renderer visibility and particle state. The helpers give every prop a SpriteRenderer, so Shown
 * and SpriteOf can read any of them, and they attach the tap or pan gesture before the component
 * under test. Sprites are identified by name ("s0", "s1", …), so an expected "s3" means index 3 of
 * whichever array Sprites filled. GerKitchen wires a CookingManager to a StoveManager and steps
 * two frames before returning, so each kitchen test starts after start-up has run. Every test ends
 * by requiring Host.Errors to be empty.
 */
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// Cooking (its helpers serve WaterTests too) — the Ger stove and its dumplings, the toaster, the stove dial and pan, propane, cookables, coffee, stirring.
public class CookingTests : WorldTest
{
    /// <summary>
    /// Makes a 4×4 sprite over a fresh texture with a centred pivot; the name is what assertions
    /// compare, not the reference.
    /// </summary>
    private static Sprite NewSprite(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// Names run "s0" to "s(n-1)"; with n of 0 the array is empty.
    /// </summary>
    internal static Sprite[] Sprites(int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            s[i] = NewSprite("s" + i);
        }
        return s;
    }

    // A drawn object at a point, with a 3D box collider unless told not to.
    internal static GameObject Thing(string name, float x, float y, bool collider = true)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // The SpriteRenderer is added whether or not a collider is, so Shown and SpriteOf work on
        // every object made here.
        go.AddComponent<SpriteRenderer>();
        if (collider)
        {
            go.AddComponent<BoxCollider>();
        }
        return go;
    }

    /// <summary>
    /// PanGesture and Transformer2D are added before T, so they already exist on the object when T
    /// is attached.
    /// </summary>
    private static T Pannable<T>(string name, float x, float y) where T : Component
    {
        GameObject go = Thing(name, x, y);
        go.AddComponent<PanGesture>();
        go.AddComponent<Transformer2D>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The TapGesture is added before T, so it already exists on the object when T is attached.
    /// </summary>
    private static T Tappable<T>(string name, float x, float y) where T : Component
    {
        GameObject go = Thing(name, x, y);
        go.AddComponent<TapGesture>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Reads only the renderer's enabled flag, not whether the GameObject is active; it throws if
    /// the object has no Renderer.
    /// </summary>
    private static bool Shown(GameObject go)
    {
        return go.GetComponent<Renderer>().enabled;
    }

    /// <summary>
    /// Throws when the renderer has no sprite, which is why the plate test checks a null sprite
    /// directly instead of calling this.
    /// </summary>
    internal static string SpriteOf(GameObject go)
    {
        return go.GetComponent<SpriteRenderer>().sprite.name;
    }

    // The Ger kitchen: the stove with its door, three logs and a match, the pot with seven dumplings and their pot and plate copies.
    private StoveManager GerKitchen(out CookingManager cook)
    {
        // These locals exist because the Build lambda cannot assign the out parameter; cook is
        // copied from cooking after Build returns.
        StoveManager stove = null;
        CookingManager cooking = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // Logs and match all point at this target at the origin, so dragging any of them to
            // Vector2.zero reaches it.
            GameObject fireTarget = Thing("fireTarget", 0, 0);
            cooking = new GameObject("CookingManager").AddComponent<CookingManager>();
            cooking.dumplings = new Dumpling[7];
            cooking.potDumplings = new GameObject[7];
            cooking.plateDumplings = new GameObject[7];
            cooking.dumplingSprites = Sprites(5);
            cooking.dirtyPlate = NewSprite("dirty");
            for (int i = 0; i < 7; i++)
            {
                // Dumplings sit one unit apart at x = -5 to 1 on y = -5, so each can be hit at its
                // own point; all pot copies share (3,2) and all plate copies share (5,-4).
                cooking.dumplings[i] = Tappable<Dumpling>("dumpling" + i, -5 + i, -5);
                cooking.dumplings[i].dumplingID = i;
                cooking.potDumplings[i] = Thing("pot" + i, 3, 2);
                cooking.plateDumplings[i] = Thing("plate" + i, 5, -4);
            }
            // The pot and the plate themselves are built without colliders.
            cooking.boilingPot = Thing("pot", 3, 2, false);
            cooking.plate = Thing("plate", 5, -4, false);
            cooking.meatBowl = Tappable<MeatBowl>("bowl", -7, -5);
            // The bowl is its own meat object.
            cooking.meatBowl.meat = cooking.meatBowl.gameObject;
            cooking.meatBowl.meatSprites = Sprites(4);

            stove = new GameObject("Stove").AddComponent<StoveManager>();
            stove.cookManager = cooking;
            stove.smoke = new GameObject("smoke").AddComponent<ParticleSystem>();
            stove.boilSystem = new GameObject("boil").AddComponent<ParticleSystem>();
            stove.smallFire = Thing("fire", 0, 0, false);
            stove.smFire = NewSprite("small");
            stove.largeFire = NewSprite("large");
            stove.door = Tappable<StoveDoor>("door", 0, 3);
            stove.door.manager = stove;
            stove.door.spriteRenderer = stove.door.GetComponent<SpriteRenderer>();
            stove.door.tapSprites = new[] { NewSprite("open"), NewSprite("closed") };
            stove.originalFirewood = new Firewood[3];
            stove.firewoodInStove = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Logs lie at x = -6, -4, -2 on y = 4; firewoodID equals the index, matching
                // firewoodInStove[i].
                Firewood log = Pannable<Firewood>("log" + i, -6 + 2 * i, 4);
                log.objectToInteractWith = fireTarget;
                log.stove = stove;
                log.firewoodID = i;
                stove.originalFirewood[i] = log;
                stove.firewoodInStove[i] = Thing("logIn" + i, 0, 0);
            }
            stove.match = Pannable<LightMatch>("match", 6, 4);
            stove.match.objectToInteractWith = fireTarget;
            stove.match.manager = stove;
        });
        // Two frames let start-up code run, so the first test can see the fire already large and
        // the water boiling.
        Host.Step(2);
        cook = cooking;
        return stove;
    }

    [Fact]
    public void TheGerStoveIsRelitWithThreeLogsAndAMatchAndBoilsTheDumplings()
    {
        CookingManager cook;
        StoveManager stove = GerKitchen(out cook);
        Assert.Equal("large", SpriteOf(stove.smallFire));
        Assert.True(stove.boilSystem.isPlaying);

        // The door sits at (0,3); one tap shows the "closed" sprite and hides the fire.
        Tap(new Vector2(0, 3));
        Assert.Equal("closed", SpriteOf(stove.door.gameObject));
        Assert.False(Shown(stove.smallFire));
        // The door is tapped a second time before the logs are used; its sprite is not checked
        // after this tap.
        Tap(new Vector2(0, 3));

        // The match does nothing before the logs are in.
        Drag(new Vector2(6, 4), Vector2.zero);
        Assert.False(Shown(stove.smallFire));
        for (int i = 0; i < 3; i++)
        {
            // Each log is dragged from its own spot to the target, which hides it and shows the
            // log with the same index inside the stove.
            Drag(new Vector2(-6 + 2 * i, 4), Vector2.zero);
            Assert.False(Shown(stove.originalFirewood[i].gameObject));
            Assert.True(Shown(stove.firewoodInStove[i]));
        }
        // Only after all three logs does the match light the fire, with the "small" sprite.
        Drag(new Vector2(6, 4), Vector2.zero);
        Assert.Equal("small", SpriteOf(stove.smallFire));
        Assert.True(Shown(stove.smallFire));

        // A folded dumpling goes into the pot before the water boils, cooks five seconds after it boils, and is served.
        Dumpling first = cook.dumplings[0];
        // State 2 is what the meat-bowl test reaches after filling and folding a dumpling; it is
        // set directly here.
        first.dumplingState = 2;
        // Forcing isWaterBoiling false makes SetDumplingStatus take the before-boiling path, which
        // shows the pot copy and hides the dumpling.
        cook.isWaterBoiling = false;
        cook.SetDumplingStatus(first);
        Assert.True(Shown(cook.potDumplings[0]));
        Assert.False(Shown(first.gameObject));
        // Timeline: by 5.2 s the fire is large, the first inside-log is gone and the boil has
        // stopped; by 10.2 s it boils again; by 15.4 s the pot copy shows "s3".
        Host.StepSeconds(5.2f);
        Assert.Equal("large", SpriteOf(stove.smallFire));
        Assert.False(Shown(stove.firewoodInStove[0]));
        Assert.False(stove.boilSystem.isPlaying);
        Host.StepSeconds(5);
        Assert.True(stove.boilSystem.isPlaying);
        Assert.True(cook.isWaterBoiling);
        Host.StepSeconds(5.2f);
        Assert.Equal("s3", SpriteOf(cook.potDumplings[0]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EatenDumplingsLeaveADirtyPlateAndTheKitchenResetsWithThePlateCopiesPutAway()
    {
        CookingManager cook;
        GerKitchen(out cook);
        // Plate copies start with their colliders disabled.
        Assert.All(cook.plateDumplings, p => Assert.False(p.GetComponent<Collider>().enabled));
        foreach (Dumpling d in cook.dumplings)
        {
            d.dumplingState = 2;
            // From state 2, three calls per dumpling bring it to the plate; afterwards the seventh
            // plate copy is shown with "s4".
            for (int step = 0; step < 3; step++)
            {
                cook.SetDumplingStatus(d);
            }
        }
        Assert.True(Shown(cook.plateDumplings[6]));
        Assert.Equal("s4", SpriteOf(cook.plateDumplings[6]));
        // The plate has had no sprite so far; it only gets "dirty" once the dumplings are eaten.
        Assert.Null(cook.plate.GetComponent<SpriteRenderer>().sprite);
        foreach (Dumpling d in cook.dumplings)
        {
            // A fourth call per dumpling hides its plate copy; once all seven are gone the plate
            // shows "dirty".
            cook.SetDumplingStatus(d);
            Assert.False(Shown(cook.plateDumplings[d.dumplingID]));
        }
        Assert.Equal("dirty", SpriteOf(cook.plate));

        // 10.5 s later every dumpling is back at state 0 with "s0", dumpling 0 is visible again
        // and its pot copy is hidden.
        Host.StepSeconds(10.5f);
        Assert.All(cook.dumplings, d => Assert.Equal(0, d.dumplingState));
        Assert.All(cook.dumplings, d => Assert.Equal("s0", SpriteOf(d.gameObject)));
        Assert.True(Shown(cook.dumplings[0].gameObject));
        Assert.False(Shown(cook.potDumplings[0]));
        Assert.Empty(Host.Errors);
    }

    // While dumplings cook, a bobbing dumpling swings from side to side about where it was put.
    [Fact]
    public void ACookingDumplingSwingsSideToSideAboutItsPlace()
    {
        CookingManager cook;
        GerKitchen(out cook);
        AnimateDumpling bob = null;
        Host.Build(() =>
        {
            // The bobbing dumpling starts at (3,2), the pot's position.
            bob = Thing("bobbing", 3, 2, false).AddComponent<AnimateDumpling>();
            bob.manager = cook;
        });
        Host.Step(2);
        // It has not moved yet, because dumplingsCooking is still false.
        Assert.Equal(new Vector3(3, 2, 0), bob.transform.position);
        cook.dumplingsCooking = true;
        // Seeding min and max with the starting x of 3 keeps the start inside the measured range.
        float min = 3, max = 3;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            min = Mathf.Min(min, bob.transform.position.x);
            max = Mathf.Max(max, bob.transform.position.x);
            // Only x changes; y must stay exactly 2 on every frame.
            Assert.Equal(2f, bob.transform.position.y);
        }
        // Over 100 frames the swing must reach between 0.7 and 1.1 units to each side of x = 3.
        Assert.InRange(min, 1.9f, 2.3f);
        Assert.InRange(max, 3.7f, 4.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheMeatBowlFillsDumplingsInTurnAndTappingAFilledOneFoldsIt()
    {
        DumplingManager manager = null;
        Host.Build(() =>
        {
            InputCamera(6);
            manager = new GameObject("DumplingManager").AddComponent<DumplingManager>();
            manager.dumplingSprites = Sprites(3);
            manager.dumplings = new Dumpling[7];
            for (int i = 0; i < 7; i++)
            {
                // Dumplings lie at x = -5 to 1 on y = -3, so a tap at (-4,-3) hits dumplings[1].
                manager.dumplings[i] = Tappable<Dumpling>("dumpling" + i, -5 + i, -3);
                manager.dumplings[i].manager = manager;
            }
            manager.meatBowl = Tappable<MeatBowl>("bowl", 0, 3);
            manager.meatBowl.manager = manager;
            manager.meatBowl.meat = manager.meatBowl.gameObject;
            manager.meatBowl.meatSprites = Sprites(4);
        });
        Host.Step(2);

        // Tapping a dumpling that has not been filled leaves its state at 0.
        Tap(new Vector2(-4, -3));
        Assert.Equal(0, manager.dumplings[1].dumplingState);
        // Two taps on the bowl at (0,3) fill dumplings 1 and 2 in turn; both then show "s1".
        Tap(new Vector2(0, 3));
        Tap(new Vector2(0, 3));
        Assert.Equal("s1", SpriteOf(manager.dumplings[1].gameObject));
        Assert.Equal("s1", SpriteOf(manager.dumplings[2].gameObject));
        // Tapping a filled dumpling shows "s2"; a further tap brings it to state 2.
        Tap(new Vector2(-4, -3));
        Assert.Equal("s2", SpriteOf(manager.dumplings[1].gameObject));
        Tap(new Vector2(-4, -3));
        Assert.Equal(2, manager.dumplings[1].dumplingState);

        // After 30.3 s dumpling 1 is back to "s0".
        Host.StepSeconds(30.3f);
        Assert.Equal("s0", SpriteOf(manager.dumplings[1].gameObject));
        Assert.Empty(Host.Errors);
    }

    // The toaster: its lever is pushed by a pan; the toast pops up toasted after five seconds.
    [Fact]
    public void PushingTheToasterLeverToastsAndASecondPushBurnsTheToast()
    {
        Toaster toaster = null;
        GameObject toast = null;
        Host.Build(() =>
        {
            InputCamera(6);
            toast = Thing("toast", 0, 1);
            // The toast has a kinematic Rigidbody and its own TapGesture at (0,1), so it does not
            // fall and can be tapped.
            toast.AddComponent<Rigidbody>().isKinematic = true;
            toast.AddComponent<TapGesture>();
            // The toaster at (0,-2) carries the PanGesture that the drag below acts on.
            toaster = Thing("toaster", 0, -2).AddComponent<PanGesture>().gameObject.AddComponent<Toaster>();
            toaster.toast = toast;
            toaster.toastCollider = toast.GetComponent<Collider>();
            toaster.toastTouch = toast;
            toaster.toastSprites = Sprites(4);
            // The lever at (2,-1) has no collider; only its y position is checked.
            toaster.lever = Thing("lever", 2, -1, false).GetComponent<SpriteRenderer>();
            toast.AddComponent<Toast>().toaster = toaster;
        });
        Host.Step(2);

        // Dragging the toaster down one unit hides the toast; 5.2 s later it shows "s1" and the
        // lever is back at y = -1.
        Drag(new Vector2(0, -2), new Vector2(0, -3));
        Assert.False(Shown(toast));
        Host.StepSeconds(5.2f);
        Assert.True(Shown(toast));
        Assert.Equal("s1", SpriteOf(toast));
        Assert.Equal(-1f, toaster.lever.transform.position.y, 3);
        // Tapping toasted toast moves it to "s2".
        Tap(new Vector2(0, 1));
        Assert.Equal("s2", SpriteOf(toast));

        // A second push leaves the toast at "s3", which a tap no longer changes; 15.2 s later it
        // is back to "s0".
        Drag(new Vector2(0, -2), new Vector2(0, -3));
        Host.StepSeconds(5.2f);
        Assert.Equal("s3", SpriteOf(toast));
        Tap(new Vector2(0, 1));
        Assert.Equal("s3", SpriteOf(toast));
        Host.StepSeconds(15.2f);
        Assert.Equal("s0", SpriteOf(toast));
        Assert.Empty(Host.Errors);
    }

    // An egg in the pan on the stove fries after 5 s, counted anew when the dial turns it off and on, and burns after 15 s more; the dial turns the burner and smoke off.
    [Fact]
    public void AnEggOnTheBurnerFriesThenBurnsAndTheDialTurnsTheBurnerOff()
    {
        CookingObject egg = null;
        StoveDial dial = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The pan holds the CookingObject; egg and plate have no colliders, and only the dial
            // at (4,3) can be tapped.
            egg = Thing("pan", 0, 0, false).AddComponent<CookingObject>();
            egg.cookingObject = Thing("egg", 0, 0, false);
            egg.plate = Thing("eggPlate", 3, -3, false);
            egg.cookingsprites = Sprites(2);
            dial = Tappable<StoveDial>("dial", 4, 3);
            dial.cookingObjects = new[] { egg };
            dial.stoveBurner = Thing("burner", 0, -1, false);
            dial.smoke = new GameObject("smoke").AddComponent<ParticleSystem>();
            // The dial rotates its own transform.
            dial.dial = dial.transform;
        });
        Host.Step(2);
        // The egg's renderer is switched on by hand after start-up, then two more frames run
        // before checking.
        egg.cookingObject.GetComponent<Renderer>().enabled = true;
        Host.Step(2);
        Assert.True(dial.smoke.isPlaying);
        Assert.True(Shown(egg.plate));
        Assert.Equal("s0", SpriteOf(egg.cookingObject));
        // Two dial taps turn the burner off and on, which restarts the 5 s count; 5.2 s later the
        // egg shows "s1".
        Tap(new Vector2(4, 3));
        Tap(new Vector2(4, 3));
        Host.StepSeconds(5.2f);
        Assert.Equal("s1", SpriteOf(egg.cookingObject));

        // A third tap turns the burner off; after one frame both the burner and the smoke are off.
        Tap(new Vector2(4, 3));
        Host.Step();
        Assert.False(Shown(dial.stoveBurner));
        Assert.False(dial.smoke.isPlaying);
        Assert.Empty(Host.Errors);
    }

    // Each tap on the propane knob raises the flame and the pots' bubbles, up to their limits.
    [Fact]
    public void ThePropaneKnobRaisesTheFlameAndBubblesUpToTheirLimits()
    {
        Custom_Propane propane = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject knob = new GameObject("knob");
            // The knob at the origin is hit through its BoxCollider2D and TRIGGER_OnClick, not a
            // TouchScript gesture.
            knob.AddComponent<BoxCollider2D>();
            knob.AddComponent<TRIGGER_OnClick>();
            propane = knob.AddComponent<Custom_Propane>();
            propane.fire = new GameObject("fire").AddComponent<ParticleSystem>();
            propane.minParticleStartSize = 0.5f;
            propane.maxParticleStartSize = 2f;
            propane.beansPot = new GameObject("beans");
            propane.ricePot = new GameObject("rice");
            // Only the beans pot is active, and its emission starts at 20.
            propane.ricePot.SetActive(false);
            propane.beansPS = propane.beansPot.AddComponent<ParticleSystem>();
            propane.beansPS.emissionRate = 20;
            propane.ricePS = new GameObject("ricePS").AddComponent<ParticleSystem>();
        });
        Host.Step(2);

        Tap(Vector2.zero);
        // One tap takes the start size to 1.2 and beans emission from 20 to 40.
        Assert.Equal(1.2f, propane.fire.startSize, 3);
        Assert.Equal(40f, propane.beansPS.emissionRate);
        for (int i = 0; i < 10; i++)
        {
            Tap(Vector2.zero);
        }
        // After eleven taps in all, the size stays between maxParticleStartSize (2) and 2.21, and
        // emission sits at 100.
        Assert.InRange(propane.fire.startSize, 2f, 2.21f);
        Assert.Equal(100f, propane.beansPS.emissionRate);
        Assert.Empty(Host.Errors);
    }

    // Taps on the propane stove turn the flame on small, then big, then off; a drag across it is one turn.
    [Fact]
    public void TapsOnThePropaneStoveTurnTheFlameOnSmallThenBigThenOff()
    {
        Propane stove = null;
        Host.Build(() =>
        {
            InputCamera(6);
            stove = Tappable<Propane>("stove", 0, 0);
            // The SimplePanGesture lets a drag across the stove register alongside taps.
            stove.gameObject.AddComponent<SimplePanGesture>();
            stove.flame1 = new GameObject("flame1").AddComponent<ParticleSystem>();
            stove.flame2 = new GameObject("flame2").AddComponent<ParticleSystem>();
            stove.boilSystem = new GameObject("boil").AddComponent<ParticleSystem>();
            stove.pots = new GameObject[0];
        });
        Host.Step(2);
        // Reset is called by hand after start-up so the cycle begins from its off state.
        stove.Reset();

        // Two rounds show the off → small (1.5) → big (2.5) → off cycle repeats.
        for (int round = 0; round < 2; round++)
        {
            Tap(Vector2.zero);
            Assert.Equal(1.5f, stove.flame1.startSize);
            Tap(Vector2.zero);
            Assert.Equal(2.5f, stove.flame1.startSize);
            Tap(Vector2.zero);
            Assert.False(stove.flame1.isPlaying);
        }
        // After the rounds the flame is off, so one ten-step drag across two units counts as one
        // turn and lights it small at 1.5.
        Drag(Vector2.zero, new Vector2(2, 0), 10);
        Assert.True(stove.flame1.isPlaying);
        Assert.Equal(1.5f, stove.flame1.startSize);
        Assert.Empty(Host.Errors);
    }

    // Food left in the cooking area turns from raw to cooked after 3 s and to burnt after 6 s.
    [Fact]
    public void FoodInTheCookingAreaCooksThenBurns()
    {
        SCR_Cookable food = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            GameObject area = new GameObject("CookingArea");
            // The cooking area is a 6×2 trigger with a kinematic Rigidbody2D.
            area.AddComponent<BoxCollider2D>().size = new Vector2(6, 2);
            area.GetComponent<BoxCollider2D>().isTrigger = true;
            area.AddComponent<Rigidbody2D>().isKinematic = true;
            area.AddComponent<SCR_InGameObject>();
            GameObject go = new GameObject("Potato");
            go.transform.position = new Vector3(0, 0.2f, 0);
            go.AddComponent<BoxCollider2D>();
            // Zero gravity keeps the potato at y = 0.2, inside the area.
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            food = go.AddComponent<SCR_Cookable>();
            food.RawGraphic = new GameObject("raw");
            food.CookedGraphic = new GameObject("cooked");
            food.BurntGraphic = new GameObject("burnt");
            // The chained assignment parents all three graphics to the potato.
            food.RawGraphic.transform.parent = food.CookedGraphic.transform.parent = food.BurntGraphic.transform.parent = go.transform;
        });
        Host.Step(2);
        // Start-up renames the object to "PotatoCookable" and adds a CookingParticles child.
        Assert.Equal("PotatoCookable", food.name);
        Assert.NotNull(food.transform.Find("CookingParticles"));
        Assert.True(food.RawGraphic.activeSelf);
        Assert.False(food.CookedGraphic.activeSelf);

        // Cooked is checked at 3.2 s; burnt, with cooked off, is checked at 6.7 s.
        Host.StepSeconds(3.2f);
        Assert.True(food.CookedGraphic.activeSelf);
        Host.StepSeconds(3.5f);
        Assert.True(food.BurntGraphic.activeSelf);
        Assert.False(food.CookedGraphic.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Panning the spoon stirs it and bubbles the pot; the spoon is kept inside the stirring area by its own width.
    [Fact]
    public void StirringThePotSwingsTheSpoonAndBubblesWhileTheFingerMoves()
    {
        StirAnimation stir = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The touch object at (0,-4) has the pan gesture and the StirAnimation, and serves as
            // its own touchCollider.
            GameObject touch = Thing("touch", 0, -4);
            touch.AddComponent<SimplePanGesture>();
            stir = touch.AddComponent<StirAnimation>();
            stir.animateSprite = Thing("spoon", 0, 0).transform;
            // The spoon is 2 wide and the stirring area 4 wide, both centred at the origin.
            stir.animateSprite.GetComponent<BoxCollider>().size = new Vector3(2, 4, 1);
            stir.stirArea = Thing("area", 0, 0).transform;
            stir.stirArea.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
            stir.touchCollider = stir.transform;
            stir.particles = new GameObject("p").AddComponent<ParticleSystem>();
            stir.stoveParticles = new GameObject("sp").AddComponent<ParticleSystem>();
            stir.boilParticles = new GameObject("bp").AddComponent<ParticleSystem>();
        });
        Host.Step(2);
        Assert.False(stir.boilParticles.isPlaying);

        // The spoon starts at x = 5, outside the area.
        stir.animateSprite.position = new Vector3(5, 0, 0);
        // The drag moves one unit up in ten steps and does not release, so the finger is still
        // down when checked.
        Drag(new Vector2(0, -4), new Vector2(0, -3), 10, false);
        Assert.True(stir.boilParticles.isPlaying);
        Assert.NotEqual(0f, stir.animateSprite.eulerAngles.z);
        // The spoon is pulled in from x = 5 to 2.5 while it stirs.
        Assert.Equal(2.5f, stir.animateSprite.position.x, 3);
        // Releasing the mouse and running two frames stops the boil particles.
        Host.SetMouse(ScreenPoint(new Vector2(0, -3)), false);
        Host.Step(2);
        Assert.False(stir.boilParticles.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
