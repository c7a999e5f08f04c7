/*
 * Runs the kitchen's interactive pieces one scenario per test. Each test assembles a scene in
 * Host.Build, delivers input as taps or carried drags, and advances simulated time with Host.Step
 * or Host.StepSeconds. It then checks sprites, particle systems, audio sources and active flags.
 * Body, Clicked and Child build the physics bodies, tap targets and sprite children that the
 * components act on. Carry wraps a slow drag and a hold, so overlap and timed effects have frames
 * to run. Thing, Sprites and SpriteOf come in from CookingTests through the static using.
 */
using TouchScript.Gestures;
using UnityEngine;
using Xunit;
using static CookingTests;

// The rest of the kitchen — coffee maker, tortilla, grinding spices into jars, scooping, plates, slicing, the log stove, the cook-more and cook-less areas.
public class KitchenTests : WorldTest
{
    // An object of the physics world (collider, body without gravity, SCR_InGameObject) at a point.
    private static GameObject Body(string name, float x, float y, bool kinematic = false, bool trigger = false)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // Trigger bodies serve as areas that others pass through, such as the mortar area, the pot
        // and the plate. Solid bodies are the things that get carried.
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        // Kinematic bodies are not moved by physics. Passing true keeps areas fixed where they are
        // placed.
        body.isKinematic = kinematic;
        // Gravity is always zero here, so bodies stay where they are placed. A test that wants a
        // falling body turns gravity back on itself.
        body.gravityScale = 0;
        go.AddComponent<SCR_InGameObject>();
        return go;
    }

    /// <summary>
    /// Builds a tap target with only a collider and TRIGGER_OnClick, without any Rigidbody2D or
    /// SCR_InGameObject.
    /// </summary>
    private static GameObject Clicked(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<TRIGGER_OnClick>();
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the child's local position at zero, so the child sits on its parent.
        // Its SpriteRenderer lets SpriteOf and activeSelf be read.
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // The finger carries a dragged object to a point and stays there a while; it lets go unless told not to.
    private static void Carry(Vector2 from, Vector2 to, bool release = true)
    {
        // Drags in 20 steps with the pointer left down. The 30 further frames give overlaps and
        // held effects time to act.
        Drag(from, to, 20, false);
        Host.Step(30);
        // With release false, the pointer stays down at the target. The next Carry then starts
        // from that point.
        if (release)
        {
            // Lets go at the screen point of the target. One frame is stepped so drop handlers
            // have run before the caller asserts.
            Host.SetMouse(ScreenPoint(to), false);
            Host.Step();
        }
    }

    // Each tap on the coffee maker moves it on: light on, pot filling, pot full, light off, and back to empty.
    [Fact]
    public void TappingTheCoffeeMakerBrewsAFullPotAndStartsOver()
    {
        CoffeeMaker coffee = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject go = Thing("coffeeMaker", 0, 0);
            go.AddComponent<TapGesture>();
            coffee = go.AddComponent<CoffeeMaker>();
            coffee.coffeeLight = Thing("light", 1, 1, false);
            // The light starts hidden, so the first tap is seen to switch it on.
            coffee.coffeeLight.GetComponent<Renderer>().enabled = false;
            coffee.coffeePot = Thing("pot", 3, -1, false);
            coffee.coffeeSprites = Sprites(3);
        });
        // One full cycle takes five taps: light on, sprite s1, sprite s2, light off, sprite s0.
        // The sixth tap lights the maker again.
        Host.Step(2);
        Renderer light = coffee.coffeeLight.GetComponent<Renderer>();

        Tap(Vector2.zero);
        Assert.True(light.enabled);
        Tap(Vector2.zero);
        Assert.Equal("s1", SpriteOf(coffee.coffeePot));
        Tap(Vector2.zero);
        Assert.Equal("s2", SpriteOf(coffee.coffeePot));
        Tap(Vector2.zero);
        Assert.False(light.enabled);
        Tap(Vector2.zero);
        Assert.Equal("s0", SpriteOf(coffee.coffeePot));
        Tap(Vector2.zero);
        Assert.True(light.enabled);
        Assert.Empty(Host.Errors);
    }

    // A tapped tortilla cooks (steaming) after 5 to 9 s and burns (smoking) 10 s later.
    [Fact]
    public void ATappedTortillaCooksWithSteamThenBurnsWithSmoke()
    {
        Custom_Tortilla tortilla = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject go = Clicked("tortilla", 0, 0);
            go.AddComponent<SpriteRenderer>();
            tortilla = go.AddComponent<Custom_Tortilla>();
            Sprite[] s = Sprites(2);
            tortilla.cookedSprite = s[0];
            tortilla.burntSprite = s[1];
            tortilla.steam = new GameObject("steam").AddComponent<ParticleSystem>();
            tortilla.smoke = new GameObject("smoke").AddComponent<ParticleSystem>();
        });
        Host.Step(2);
        // New particle systems play on awake by default. Stopping both makes isPlaying reflect
        // only what the tortilla does.
        tortilla.steam.Stop();
        tortilla.smoke.Stop();

        Tap(Vector2.zero);
        // At 4.8 s the tortilla is not cooked yet, so no sprite has been set.
        Host.StepSeconds(4.8f);
        Assert.Null(tortilla.GetComponent<SpriteRenderer>().sprite);
        // At 9.2 s in total the tortilla must be cooked and steaming. This agrees with the 5–9 s
        // window.
        Host.StepSeconds(4.4f);
        Assert.Equal("s0", SpriteOf(tortilla.gameObject));
        Assert.True(tortilla.steam.isPlaying);
        // About 19.2 s after the tap the tortilla must be burnt. The steam has stopped and the
        // smoke plays.
        Host.StepSeconds(10);
        Assert.Equal("s1", SpriteOf(tortilla.gameObject));
        Assert.False(tortilla.steam.isPlaying);
        Assert.True(tortilla.smoke.isPlaying);
        Assert.Empty(Host.Errors);
    }

    // The pestle held on a pepper in the mortar grinds it (red dust, grinding sound); lifted early it stops; held 2 s the pepper
    // goes and the red jar fills.
    [Fact]
    public void ThePestleGrindsAPepperInTheMortarIntoTheRedJar()
    {
        CUSTOM_Grindable pepper = null;
        GameObject jar = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The mortar area is a fixed 3×2 trigger centred on the origin, where the pepper sits.
            Body("Mortar Attach Area", 0, 0, true, true).GetComponent<BoxCollider2D>().size = new Vector2(3, 2);
            GameObject go = Body("Pepper", 0, 0);
            go.layer = LayerMask.NameToLayer("CollideWithDragging"); // the only layer a dragged pestle meets
            pepper = go.AddComponent<CUSTOM_Grindable>();
            pepper.grindingClip = Resources.Load<AudioClip>("Grinding");
            // The pestle starts at (4, 3) as a trigger body, away from the mortar.
            Body("PestleObject", 4, 3, false, true);
            jar = Thing("jar", -4, 3, false);
            jar.AddComponent<RedJarObject>();
            jar.AddComponent<TRIGGER_OnDirectEvent>();
            jar.AddComponent<ACTION_TextureSwap>().Sprites = Sprites(2);
        });
        Host.Step(2);
        // The test adds no particle system, so the dust is read from the pepper's children after
        // two frames.
        ParticleSystem dust = pepper.GetComponentInChildren<ParticleSystem>();
        Assert.False(dust.isPlaying);

        Carry(new Vector2(4, 3), new Vector2(0, 0.3f), false);
        Assert.True(dust.isPlaying);
        // The dust colour is read back from the grindable and checked against a fixed orange-red.
        Assert.Equal(new Color(1f, 0.32f, 0.06f), dust.startColor);
        Assert.True(pepper.GetComponent<AudioSource>().isPlaying);
        // Carrying the pestle back off the pepper stops both the dust and the sound. The pointer
        // stays down throughout.
        Carry(new Vector2(0, 0.3f), new Vector2(4, 3), false);
        Assert.False(dust.isPlaying);
        Assert.False(pepper.GetComponent<AudioSource>().isPlaying);
        Host.StepSeconds(2);
        // Unity overloads == for destroyed objects, which is why this is checked with Assert.True
        // rather than Assert.NotNull. The first, interrupted hold left the pepper in place.
        Assert.True(pepper != null);

        // This time the pestle stays on the pepper for Carry's frames plus 2 s. That is long
        // enough for the pepper to be destroyed and the jar to show sprite s1.
        Carry(new Vector2(4, 3), new Vector2(0, 0.3f), false);
        Host.StepSeconds(2);
        Assert.True(pepper == null);
        Assert.Equal("s1", SpriteOf(jar));
        Assert.Empty(Host.Errors);
    }

    // The empty scoop dragged over the lentils' spoon takes lentils (its spill turns lentil coloured); over the pot it spills them there.
    [Fact]
    public void TheEmptyScoopTakesLentilsAndSpillsThemIntoThePot()
    {
        CUSTOM_EmptyScoop scoop = null;
        CUSTOM_SpawnSpilled pot = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The scoop starts at x = −4, the lentil spoon sits at the origin and the pot at x =
            // 4.
            scoop = Body("Empty Scoop", -4, 0).AddComponent<CUSTOM_EmptyScoop>();
            scoop.spillPS = new GameObject("spill").AddComponent<ParticleSystem>();
            scoop.lentilColor = Color.red;
            scoop.grainColor = Color.yellow;
            Body("Spoon Pantry Lentils", 0, 0, true, true);
            GameObject potObject = Body("Pot", 4, 0, true, true);
            // The pot's overlap trigger reacts only to an object named exactly "Empty Scoop".
            potObject.AddComponent<TRIGGER_OnDragOverlap>().FilterByName = "Empty Scoop";
            pot = potObject.AddComponent<CUSTOM_SpawnSpilled>();
            scoop.spawningObject = pot;
            pot.lentil = new GameObject("Lentil");
            // The lentil template is kept at y = 20, away from the scene. The instance's position
            // can then be seen to come from the pot.
            pot.lentil.transform.position = new Vector3(0, 20, 0);
            pot.grain = new GameObject("Grain");
            pot.charcoal = new GameObject("Charcoal");
        });
        Host.Step(2);

        // Held over the spoon without release, the scoop takes lentils. Its spill takes
        // lentilColor, which is red here.
        Carry(new Vector2(-4, 0), Vector2.zero, false);
        Assert.Equal(Color.red, scoop.spillPS.startColor);
        // This Carry releases over the pot. The pot's instance must be named "Lentil" and placed
        // at the pot's own position, (4, 0, 0).
        Carry(Vector2.zero, new Vector2(4, 0));
        Assert.Equal("Lentil", pot.Instance.name);
        Assert.Equal(new Vector3(4, 0, 0), pot.Instance.transform.position);
        Assert.Empty(Host.Errors);
    }

    // Soup ladled onto the plate shows in place of the empty plate; each tap eats some (with a soup-coloured eating effect).
    [Fact]
    public void SoupLadledOntoThePlateIsEatenTapByTap()
    {
        Custom_PlateObject plate = null;
        EdibleData soup = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The ladle's name must match the soup's ServingObjectName, so the plate recognises
            // it.
            Body("Ladle Soup", -4, 0);
            GameObject go = Body("Plate", 2, 0, true, true);
            plate = go.AddComponent<Custom_PlateObject>();
            plate.EmptyGraphicGameObj = Child(go, "empty");
            // The array is empty rather than null. No utensil names take part in this test.
            plate.UtensilNames = new string[0];
            plate.eatingEffectName = "EatingEffect";
            // FoodStates has three sprites. The soup shows s0 when served, and each tap moves it
            // one state on.
            soup = new EdibleData { ServingObjectName = "Ladle Soup", FoodUneatenGameObj = Child(go, "soup"), FoodStates = Sprites(3), FoodColor = Color.green };
            plate.foodTypes = new[] { soup };
        });
        Host.Step(2);
        // Before anything is served, the soup's graphic is inactive.
        Assert.False(soup.FoodUneatenGameObj.activeSelf);

        Carry(new Vector2(-4, 0), new Vector2(2, 0));
        Host.StepSeconds(1);
        Assert.True(soup.FoodUneatenGameObj.activeSelf);
        Assert.False(plate.EmptyGraphicGameObj.activeSelf);
        Assert.Equal("s0", SpriteOf(soup.FoodUneatenGameObj));

        // The ladle was released over the plate. It is moved away so the following taps land on
        // the plate.
        GameObject.Find("Ladle Soup").transform.position = new Vector3(-4, 0, 0);
        Host.Step(2);
        Tap(new Vector2(2, 0));
        Assert.Equal("s1", SpriteOf(soup.FoodUneatenGameObj));
        // The eating effect is a particle system found under the plate. It must take the soup's
        // FoodColor, green.
        ParticleSystem eating = plate.GetComponentInChildren<ParticleSystem>();
        Assert.True(eating.isPlaying);
        Assert.Equal(Color.green, eating.startColor);
        Tap(new Vector2(2, 0));
        Assert.Equal("s2", SpriteOf(soup.FoodUneatenGameObj));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheFoodEatsItAll()
    {
        EatFood eat = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject go = Thing("bowl", 0, 0);
            go.AddComponent<TapGesture>();
            eat = go.AddComponent<EatFood>();
            eat.food = Thing("noodles", 0, 0, false).GetComponent<SpriteRenderer>();
        });
        Host.Step(2);
        Tap(Vector2.zero);
        // A single tap reduces the food's x and y scale to zero and keeps z at 1.
        Assert.Equal(new Vector3(0, 0, 1), eat.food.transform.localScale);
        Assert.Empty(Host.Errors);
    }

    // The knife dragged over a cooked potato puts sliced potato, cooked too, in its place.
    [Fact]
    public void TheKnifeSlicesACookedPotatoIntoCookedSlices()
    {
        GameObject potato = null;
        GameObject slicedTemplate = null;
        Host.Build(() =>
        {
            InputCamera(6);
            potato = new GameObject("Potato");
            potato.AddComponent<TRIGGER_OnDirectEvent>();
            // The list toggles between the raw and the cooked child. The sliced template is built
            // the same way, so the slices can show either state.
            potato.AddComponent<ACTION_ToggleFromList>().Target = new[] { Child(potato, "raw"), Child(potato, "cooked") };
            slicedTemplate = new GameObject("PotatoSliced");
            // The template is kept at y = 20. The spawned slices' position at the origin can then
            // only come from the potato.
            slicedTemplate.transform.position = new Vector3(0, 20, 0);
            slicedTemplate.AddComponent<TRIGGER_OnDirectEvent>();
            slicedTemplate.AddComponent<ACTION_ToggleFromList>().Target = new[] { Child(slicedTemplate, "raw"), Child(slicedTemplate, "cooked") };
            potato.AddComponent<SCR_Sliceable>().SlicedPrefab = slicedTemplate;
            Body("Knife", 4, 0);
        });
        Host.Step(2);
        // This activation puts the potato in its cooked state, which the slices are expected to
        // carry over.
        potato.GetComponent<TRIGGER_OnDirectEvent>().ExternalActivate();
        // The test adds no ACTION_SpawnPrefab. The one read here sits under the potato after
        // start-up, and it is kept because the potato is destroyed later.
        ACTION_SpawnPrefab spawn = potato.GetComponentInChildren<ACTION_SpawnPrefab>();

        // Carrying the knife onto the potato destroys it. The spawned slices appear at the origin,
        // where the potato was.
        Carry(new Vector2(4, 0), Vector2.zero);
        Assert.True(potato == null);
        GameObject slices = spawn.Instance;
        Assert.Equal("PotatoSliced", slices.name);
        Assert.Equal(Vector3.zero, slices.transform.position);
        Assert.True(slices.transform.Find("cooked").gameObject.activeSelf);
        Assert.False(slices.transform.Find("raw").gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Each log put on the stove's fire makes it burn higher; with the third the pot's boiling area is on.
    [Fact]
    public void EachLogRaisesTheStoveFireAndTheThirdLetsThePotBoil()
    {
        CUSTOM_Stove stove = null;
        Host.Build(() =>
        {
            InputCamera(6);
            stove = Clicked("stove", 0, 0).AddComponent<CUSTOM_Stove>();
            stove.Fire1 = new GameObject("fire1").AddComponent<ParticleSystem>();
            // Fire1 starts at 10 and Fire2 at 30. The stove's start-up resets Fire1 to 0 and
            // deactivates Fire2.
            stove.Fire1.emissionRate = 10;
            stove.Fire2 = new GameObject("fire2").AddComponent<ParticleSystem>();
            stove.Fire2.emissionRate = 30;
            stove.BoilTrigger = new GameObject("boil");
        });
        Host.Step(2);
        Assert.Equal(0f, stove.Fire1.emissionRate);
        Assert.False(stove.Fire2.gameObject.activeSelf);

        // One log sets Fire1 to 2.4 and Fire2 to 10, and it activates Fire2.
        Tap(Vector2.zero);
        Assert.Equal(2.4f, stove.Fire1.emissionRate, 3);
        Assert.Equal(10f, stove.Fire2.emissionRate, 3);
        Assert.True(stove.Fire2.gameObject.activeSelf);
        Tap(Vector2.zero);
        Assert.False(stove.BoilTrigger.activeSelf);
        Tap(Vector2.zero);
        // The third log turns the boil area on, with Fire1 at 6.4. A fourth log leaves Fire1
        // unchanged.
        Assert.True(stove.BoilTrigger.activeSelf);
        Assert.Equal(6.4f, stove.Fire1.emissionRate, 3);
        Tap(Vector2.zero);
        Assert.Equal(6.4f, stove.Fire1.emissionRate, 3);
        Assert.Empty(Host.Errors);
    }

    // A pot kept 3 s on the hot part of the stovetop bubbles harder; moved and kept 3 s on the cool part its bubbles stop.
    [Fact]
    public void APotBubblesMoreOnTheHotSideAndStopsOnTheCoolSide()
    {
        GameObject pot = null;
        ParticleSystem bubbles = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject hot = Body("Hot", -3, 0, true, true);
            // The hot and the cool area are fixed 3×3 triggers, centred at x = −3 and x = 3.
            hot.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
            Custom_CookMore more = hot.AddComponent<Custom_CookMore>();
            more.TargetMethodInvoke = "CookResponse";
            GameObject cool = Body("Cool", 3, 0, true, true);
            cool.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
            cool.AddComponent<Custom_CookLess>().TargetMethodInvoke = "ExternalActivate";
            Audio();
            GameObject stovetop = new GameObject("stovetop");
            stovetop.transform.position = new Vector3(0, -1.5f, 0);
            // The stovetop spans y −2 to −1 and is 20 wide. The pot, dropped from −0.5 with
            // gravity, comes to rest on it over the hot area.
            stovetop.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            pot = Body("Pot", -3, -0.5f);
            pot.GetComponent<Rigidbody2D>().gravityScale = 1;
            GameObject water = new GameObject("water");
            water.transform.SetParent(pot.transform, false);
            bubbles = water.AddComponent<ParticleSystem>();
            bubbles.emissionRate = 10;
            water.AddComponent<Custom_CookResponse>().bubbles = bubbles;
            water.AddComponent<TRIGGER_OnDirectEvent>();
            ACTION_SetParticleSystem stop = water.AddComponent<ACTION_SetParticleSystem>();
            // The bubbles stop when the water's direct-event trigger is activated. That trigger is
            // the target named by the cool area's method name.
            stop.Target = bubbles;
            stop.SetTo = false;
        });
        // At 2.8 s the bubbles are unchanged at 10. By 3.2 s they reach 80.
        Host.StepSeconds(2.8f);
        Assert.Equal(10f, bubbles.emissionRate);
        Host.StepSeconds(0.4f);
        Assert.Equal(80f, bubbles.emissionRate);
        Assert.True(bubbles.isPlaying);

        // The pot is carried to the cool side and released there. After 1 s it still bubbles, and
        // after 3.5 s it has stopped.
        Carry(new Vector2(-3, -0.5f), new Vector2(3, 0));
        Host.StepSeconds(1);
        Assert.True(bubbles.isPlaying);
        Host.StepSeconds(2.5f);
        Assert.False(bubbles.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
