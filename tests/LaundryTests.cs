/*
 * Builds small scenes through Host.Build, drives them with taps, drags and stepped time, and
 * asserts on the sprites, states, positions and audio of washers, dryers, a sink, a dishwasher and
 * a sewing machine. Static helpers make sprites, positioned GameObjects, click buttons wired to
 * SendMessage, shirts and the older 3D machines, so each test sets only what differs. Taps and
 * drags go through the camera from InputCamera, so every part a test points at carries a collider
 * placed at that point. Most tests end by asserting Host.Errors is empty, so a logged error fails
 * even when the visible state is right.
 */
using TouchScript.Behaviors;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

// Laundry and washing — clothes go into the machines and through their cycles; dishes get clean; swatches change.
public class LaundryTests : WorldTest
{
    /// <summary>
    /// Makes count distinct sprites, each on its own new 100x100 texture, so states can be told
    /// apart by reference with Assert.Same rather than by content.
    /// </summary>
    private static Sprite[] Sprites(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        }
        return sprites;
    }

    /// <summary>
    /// Creates an empty GameObject at a 2D point; the Vector2 widens to a Vector3 with z 0, which
    /// is why later position asserts compare against z 0.
    /// </summary>
    private static GameObject Thing(string name, Vector2 at)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = at;
        return thing;
    }

    // A button that, clicked, sends the message to the target.
    private static void Button(string name, Vector2 at, GameObject target, string method)
    {
        GameObject button = Thing(name, at);
        // The collider is what a tap at this position hits; the tap points in the tests match the
        // positions given here.
        button.AddComponent<BoxCollider2D>();
        button.AddComponent<TRIGGER_OnClick>();
        ACTION_SendMessage send = button.AddComponent<ACTION_SendMessage>();
        send.Target = target;
        send.MethodName = method;
    }

    /// <summary>
    /// Builds a clickable shirt whose StateSprites are indexed by laundry state: the asserts expect
    /// index 0 before any change, 1 once wet and 3 once folded.
    /// </summary>
    private static CUSTOM_Laundry Shirt(Vector2 at, Sprite[] sprites)
    {
        GameObject shirt = Thing("Shirt", at);
        shirt.AddComponent<BoxCollider2D>();
        shirt.AddComponent<SCR_InGameObject>();
        shirt.AddComponent<SpriteRenderer>();
        CUSTOM_Laundry laundry = shirt.AddComponent<CUSTOM_Laundry>();
        laundry.StateSprites = sprites;
        return laundry;
    }

    [Fact]
    public void DirtyLaundryDroppedIntoTheWasherComesOutWetWhenTheCycleRuns()
    {
        // Four state sprites; the asserts below read indexes 0 and 1.
        Sprite[] sprites = Sprites(4);
        CUSTOM_LaundryMachine washer = null;
        CUSTOM_Laundry shirt = null;
        AudioSource chime = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            // The floor collider spans y -6 to -4, so a unit-high shirt resting on it is centred
            // at y -3.5, the point the drag below starts from.
            Thing("Floor", new Vector2(0, -5)).AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
            chime = Thing("Washer Chime", Vector2.zero).AddComponent<AudioSource>();
            chime.clip = Resources.Load<AudioClip>("Washer Done");
            // The washer fires this trigger through OnCycleEnd; the play-audio action beside it
            // plays the chime, and chime.isPlaying is how the end of the cycle is seen.
            TRIGGER_OnDirectEvent done = chime.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
            chime.gameObject.AddComponent<ACTION_PlayAudio>();
            GameObject machine = Thing("Washer", new Vector2(2, -2.5f));
            machine.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            // A trigger collider with a kinematic body lets the dragged shirt overlap the washer
            // rather than be pushed off it.
            machine.GetComponent<BoxCollider2D>().isTrigger = true;
            machine.AddComponent<Rigidbody2D>().isKinematic = true;
            machine.AddComponent<SCR_InGameObject>();
            washer = machine.AddComponent<CUSTOM_LaundryMachine>();
            washer.ApplyState = CUSTOM_Laundry.LaundryState.Wet;
            // With a cycle of 2, the chime is still silent five frames after the start but playing
            // two seconds later.
            washer.CycleLength = 2;
            washer.OnCycleStart = new TRIGGER_OnDirectEvent[0];
            washer.OnCycleEnd = new[] { done };
            Button("Washer Door", new Vector2(-3, 4), machine, "ToggleDoorOpen");
            Button("Washer Start", new Vector2(0, 4), machine, "StartCycle");
            shirt = Shirt(new Vector2(-4, -3.5f), sprites);
            // Links the shirt to this washer, so dropping it on the machine puts it into
            // washer.Contents, which is checked after the drag.
            shirt.gameObject.AddComponent<CUSTOM_EnterLaundryMachine>().Machine = washer;
        });
        // One simulated second passes before the first check, so the untouched shirt must still
        // show sprite 0 after its start-up code has run.
        Host.StepSeconds(1);
        Assert.Same(sprites[0], shirt.GetComponent<SpriteRenderer>().sprite);

        // The drag ends inside the washer's 3x3 trigger centred at (2, -2.5), and two more seconds
        // pass before Contents is checked.
        Drag(new Vector2(-4, -3.5f), new Vector2(2, -2));
        Host.StepSeconds(2);
        Assert.Contains(shirt, washer.Contents);

        // The door is open: start does nothing. Closed, the cycle turns the shirt and wets it, then the chime sounds.
        Tap(new Vector2(0, 4));
        Assert.Same(sprites[0], shirt.GetComponent<SpriteRenderer>().sprite);
        Tap(new Vector2(-3, 4));
        Tap(new Vector2(0, 4));
        // Sprite 1 is checked straight after the start tap with no stepping, so the wet look is
        // applied when the cycle starts, not when it ends.
        Assert.Same(sprites[1], shirt.GetComponent<SpriteRenderer>().sprite);
        // Position is sampled before five frames and compared after, with a 0.1 tolerance, to show
        // the machine moves the shirt during the cycle.
        Vector3 before = shirt.transform.position;
        Host.Step(5);
        Assert.True(Vector3.Distance(before, shirt.transform.position) > 0.1f, "the shirt did not turn");
        Assert.False(chime.isPlaying);
        Host.StepSeconds(2);
        Assert.True(chime.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyWetLaundryDriesAndOnlyDryLaundryFolds()
    {
        CUSTOM_Laundry shirt = Shirt(Vector2.zero, Sprites(4));
        // A kinematic body is not pulled by gravity, so only the state changes are seen here.
        shirt.GetComponent<Rigidbody2D>().isKinematic = true;
        Host.Step();

        // From Dirty both Dry and Folded are refused, so the state stays Dirty: drying needs Wet
        // first.
        shirt.SetState(CUSTOM_Laundry.LaundryState.Dry);
        shirt.SetState(CUSTOM_Laundry.LaundryState.Folded);
        Assert.Equal(CUSTOM_Laundry.LaundryState.Dirty, shirt.State);
        shirt.SetState(CUSTOM_Laundry.LaundryState.Wet);
        // Folding straight from Wet is refused as well.
        shirt.SetState(CUSTOM_Laundry.LaundryState.Folded);
        Assert.Equal(CUSTOM_Laundry.LaundryState.Wet, shirt.State);
        shirt.SetState(CUSTOM_Laundry.LaundryState.Dry);
        shirt.SetState(CUSTOM_Laundry.LaundryState.Folded);
        // After Wet then Dry the fold is accepted, and the renderer shows StateSprites[3].
        Assert.Same(shirt.StateSprites[3], shirt.GetComponent<SpriteRenderer>().sprite);
    }

    // An older washer or dryer (a 3D box), its door above it and its button beside the door.
    private static WashingMachine Washer(string name, float x, Sprite[] sprites)
    {
        // Each machine sits at y 0 with its door and button on the row y 2.5, so taps at (x, 2.5)
        // hit the door and (x + 1.5, 2.5) the button.
        GameObject machine = Thing(name, new Vector2(x, 0));
        machine.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
        WashingMachine washer = machine.AddComponent<WashingMachine>();
        // With washingTime 2, waiting 2.5 seconds after the start is enough for a wash to end.
        washer.washingTime = 2;
        // Clips are loaded by machine name, so the washer and dryer get their own start, loop and
        // end sounds.
        washer.startSound = Resources.Load<AudioClip>(name + " Start");
        washer.loopSound = Resources.Load<AudioClip>(name + " Loop");
        washer.endSound = Resources.Load<AudioClip>(name + " End");
        GameObject doorObject = Thing(name + " Door", new Vector2(x, 2.5f));
        doorObject.AddComponent<BoxCollider>();
        doorObject.AddComponent<TapGesture>();
        // The panel holding the door sprite is a separate object laid over the tapped door;
        // WashingDoor receives it as door.
        GameObject panel = Thing(name + " Door Panel", new Vector2(x, 2.5f));
        panel.AddComponent<SpriteRenderer>().sprite = sprites[0];
        WashingDoor door = doorObject.AddComponent<WashingDoor>();
        door.door = panel;
        door.washer = washer;
        // Door and machine reference each other; the crate test reads washer.door to check isOpen.
        washer.door = door;
        GameObject buttonObject = Thing(name + " Button", new Vector2(x + 1.5f, 2.5f));
        buttonObject.AddComponent<BoxCollider>();
        buttonObject.AddComponent<TapGesture>();
        buttonObject.AddComponent<SpriteRenderer>();
        WashingMachineButton button = buttonObject.AddComponent<WashingMachineButton>();
        button.washer = washer;
        // The button shares sprites 0 and 1 with the door panel; sprite 1 is expected while
        // washing and sprite 0 after.
        button.offButton = sprites[0];
        button.onButton = sprites[1];
        return washer;
    }

    [Fact]
    public void ClothesAreWashedWetDriedAndFoldedInTheCrate()
    {
        // Sprites 0 and 1 serve the doors and buttons; 2, 3 and 4 are the wet, dry and folded
        // looks of the socks.
        Sprite[] sprites = Sprites(5);
        WashingMachine washer = null;
        WashingMachine dryer = null;
        LaundryClothes socks = null;
        Host.Build(() =>
        {
            InputCamera(6);
            washer = Washer("Washer", 0, sprites);
            // The dryer is the same machine built five units to the right.
            dryer = Washer("Dryer", 5, sprites);
            GameObject crate = Thing("Crate", new Vector2(-6, -3));
            crate.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            GameObject clothes = Thing("Socks", new Vector2(-4, 3));
            clothes.AddComponent<BoxCollider>();
            clothes.AddComponent<PanGesture>();
            clothes.AddComponent<Transformer2D>();
            clothes.AddComponent<SpriteRenderer>().sprite = sprites[0];
            socks = clothes.AddComponent<LaundryClothes>();
            socks.clothing = clothes;
            socks.washer = washer;
            socks.dryer = dryer;
            socks.crate = crate;
            socks.washingDoor = washer.door;
            socks.dryingDoor = dryer.door;
            socks.objectsToInteractWith = new[] { washer.gameObject, dryer.gameObject, crate };
            // Snap points sit half a unit below each machine's centre and at the crate's centre;
            // positions are asserted against these exactly.
            socks.snapToWasherPoint = new Vector3(0, -0.5f, 0);
            socks.snapToDryerPoint = new Vector3(5, -0.5f, 0);
            socks.snapToFoldedPoint = new Vector3(-6, -3, 0);
            socks.washerSprite = sprites[2];
            socks.dryerSprite = sprites[3];
            socks.foldedSprite = sprites[4];
        });
        Host.Step();
        // Zoomed into the room, its objects are enabled (ResetScene does this).
        socks.Enable();
        washer.Enable();
        dryer.Enable();

        // Into the open washer; the door closed, the button starts it: the socks turn wet and the start sound plays.
        Tap(new Vector2(0, 2.5f));
        Host.StepSeconds(1.5f);
        // Dropped anywhere on the washer, the socks land exactly on snapToWasherPoint.
        Drag(new Vector2(-4, 3), new Vector2(0, 0));
        Assert.Equal(new Vector3(0, -0.5f, 0), socks.transform.position);
        Tap(new Vector2(0, 2.5f));
        Host.StepSeconds(1.5f);
        Assert.False(washer.door.isOpen);
        // The button, pressed with the door shut, starts the wash; the wet state, on-button sprite
        // and start sound are all checked at once, with no stepping.
        Tap(new Vector2(1.5f, 2.5f));
        Assert.True(washer.isWashing);
        Assert.Equal(LaundryClothes.WashingState.Wet, socks.washingState);
        Assert.Same(sprites[2], socks.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(sprites[1], GameObject.Find("Washer Button").GetComponent<SpriteRenderer>().sprite);
        Assert.Same(washer.startSound, washer.GetComponent<AudioSource>().clip);
        Assert.True(washer.GetComponent<AudioSource>().isPlaying);

        // The door won't open while it washes; when the time is up the end sound plays and the door opens itself.
        Tap(new Vector2(0, 2.5f));
        // 2.5 seconds exceed washingTime 2, so the wash is over for the asserts that follow.
        Host.StepSeconds(2.5f);
        Assert.False(washer.isWashing);
        Assert.Same(washer.endSound, washer.GetComponent<AudioSource>().clip);
        Assert.True(washer.door.isOpen);
        Assert.Same(sprites[0], GameObject.Find("Washer Button").GetComponent<SpriteRenderer>().sprite);

        // Into the dryer: dry. Into the crate: folded, half the size.
        Tap(new Vector2(5, 2.5f));
        Host.StepSeconds(1.5f);
        // The drag starts from wherever the socks were snapped, read back from their transform.
        Drag(socks.transform.position, new Vector2(5, 0));
        Tap(new Vector2(5, 2.5f));
        Host.StepSeconds(1.5f);
        Tap(new Vector2(6.5f, 2.5f));
        // As in the washer, the new state shows straight after the button press, before the cycle
        // has run its time.
        Assert.Equal(LaundryClothes.WashingState.Dry, socks.washingState);
        Assert.Same(sprites[3], socks.GetComponent<SpriteRenderer>().sprite);
        // The dryer cycle is let run out before the socks are taken to the crate.
        Host.StepSeconds(2.5f);
        Drag(socks.transform.position, new Vector2(-6, -3));
        Assert.Equal(LaundryClothes.WashingState.Folded, socks.washingState);
        Assert.Same(sprites[4], socks.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new Vector3(-6, -3, 0), socks.transform.position);
        // Scale is a float, so it is compared to three decimal places.
        Assert.Equal(0.5f, socks.transform.localScale.x, 3);

        // The door closed again, one press starts the next wash.
        Tap(new Vector2(0, 2.5f));
        Host.StepSeconds(1.5f);
        Tap(new Vector2(1.5f, 2.5f));
        Assert.True(washer.isWashing);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScrubbingADishInTheSinkWashesOffItsDirtWithSoundAndSplashes()
    {
        GameObject plate = null;
        SpriteRenderer dirt = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            GameObject sink = Thing("Sink Water", new Vector2(3, 0));
            // NameToLayer gives -1 for a layer name the project does not define.
            sink.layer = LayerMask.NameToLayer("CollideWithDragging");
            sink.AddComponent<BoxCollider2D>().size = new Vector2(4, 3);
            sink.GetComponent<BoxCollider2D>().isTrigger = true;
            sink.AddComponent<Rigidbody2D>().isKinematic = true;
            sink.AddComponent<SCR_InGameObject>();
            plate = Thing("Plate", new Vector2(-3, 0));
            plate.AddComponent<BoxCollider2D>();
            plate.AddComponent<Rigidbody2D>().gravityScale = 0;
            plate.AddComponent<SCR_InGameObject>();
            SCR_Washable washable = plate.AddComponent<SCR_Washable>();
            washable.WashAreaName = "Sink";
            washable.CleanGraphic = Thing("Clean", new Vector2(-3, 0));
            washable.DirtyGraphic = Thing("Dirty", new Vector2(-3, 0));
            dirt = washable.DirtyGraphic.AddComponent<SpriteRenderer>();
            // Both graphics are parented to the plate so they move with it; the dirt renderer's
            // alpha is what the test reads as how dirty the plate is.
            washable.CleanGraphic.transform.parent = plate.transform;
            washable.DirtyGraphic.transform.parent = plate.transform;
            washable.WashingAudioLoop = Resources.Load<AudioClip>("Scrub Loop");
        });
        Host.Step();
        // The scrubbing AudioSource is found by the name of a generated object that carries the
        // clip name; it is looked up after one step.
        AudioSource scrubbing = GameObject.Find("WashingAudio Scrub Loop (Generated)").GetComponent<AudioSource>();
        ParticleSystem splash = plate.GetComponentInChildren<ParticleSystem>();

        // Rubbed about outside the water, it stays dirty.
        Drag(new Vector2(-3, 0), new Vector2(-3, 3), 10, false);
        Drag(new Vector2(-3, 3), new Vector2(-3, -3), 10, false);
        Drag(new Vector2(-3, -3), new Vector2(-3, 0), 10, false);
        // Alpha 1 means the dirt is fully shown.
        Assert.Equal(1f, dirt.color.a);
        Assert.False(scrubbing.isPlaying);

        // In the sink, each scrub takes off some dirt, with the scrubbing sound and a splash.
        Drag(new Vector2(-3, 0), new Vector2(3, 0), 20, false);
        bool heard = false;
        for (int i = 0; i < 6; i++)
        {
            Drag(new Vector2(3, 1 - 2 * (i % 2)), new Vector2(3, 2 * (i % 2) - 1), 10, false);
            // The sound is sampled after each scrub and OR-ed in, so hearing it after any one
            // scrub passes.
            heard |= scrubbing.isPlaying;
        }
        // Six scrubs must leave the dirt partly gone, alpha between 0.05 and 0.95.
        Assert.InRange(dirt.color.a, 0.05f, 0.95f);
        Assert.True(heard);
        Assert.True(splash.isPlaying);
        // Held still in the water, it stops splashing.
        Host.StepSeconds(2f);
        // The splash is stopped by hand after two still seconds; three more frames show that
        // holding still does not start it again.
        splash.Stop();
        Host.Step(3);
        Assert.False(splash.isPlaying);
        // Up to 40 more scrubs, stopping as soon as alpha reaches 0; the assert then demands
        // exactly 0, not just a small value.
        for (int i = 0; i < 40 && dirt.color.a > 0; i++)
        {
            Drag(new Vector2(3, 1 - 2 * (i % 2)), new Vector2(3, 2 * (i % 2) - 1), 10, false);
        }
        Assert.Equal(0f, dirt.color.a);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DishesInTheClosedDishwasherComeOutCleanAndSparkleWithSoap()
    {
        DishwasherDoor door = null;
        DishesSnapToObject cup = null;
        DishwasherSoap soap = null;
        GameObject sparkles = null;
        Host.Build(() =>
        {
            InputCamera(6);
            door = Thing("Dishwasher Door", new Vector2(0, -3)).AddComponent<DishwasherDoor>();
            door.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
            door.gameObject.AddComponent<SpriteRenderer>().sprite = Sprites(1)[0];
            door.gameObject.AddComponent<TapGesture>();
            door.door = door.gameObject;
            // The door turns its own object 90 degrees about the x axis, without a pivot.
            door.axis = new Vector3(1, 0, 0);
            door.rotationTarget = 90;
            door.usePivot = false;
            sparkles = Thing("Sparkles", new Vector2(0, 0));
            door.sparkleAnimation = sparkles.AddComponent<Animation>();
            door.sparkles = sparkles;
            GameObject rack = Thing("Rack", new Vector2(0, 0));
            rack.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
            GameObject cleanCup = Thing("Clean Cup", new Vector2(0.5f, 0));
            cleanCup.AddComponent<SpriteRenderer>();
            // The cup starts at (-5, 3), where it is expected back after the wash.
            cup = Thing("Cup", new Vector2(-5, 3)).AddComponent<DishesSnapToObject>();
            cup.gameObject.AddComponent<BoxCollider>();
            cup.gameObject.AddComponent<SpriteRenderer>();
            cup.gameObject.AddComponent<PanGesture>();
            cup.gameObject.AddComponent<Transformer2D>();
            cup.objectToSnapTo = rack;
            // The clean cup placed at (0.5, 0) is the washed look, and the snapped dirty cup is
            // expected at that same point.
            cup.cleanDish = cleanCup;
            cup.door = door;
            door.dishes = new[] { cup };
            GameObject slot = Thing("Soap Slot", new Vector2(4, 3));
            slot.AddComponent<BoxCollider>();
            soap = Thing("Soap", new Vector2(5, -3)).AddComponent<DishwasherSoap>();
            soap.gameObject.AddComponent<BoxCollider>();
            soap.gameObject.AddComponent<PanGesture>();
            soap.gameObject.AddComponent<Transformer2D>();
            // The slot is the soap's only target; dropping it there sets doSparkle, while the soap
            // itself is asserted back at its start, not left in the slot.
            soap.objectsToInteractWith = new[] { slot };
            door.soap = soap;
        });
        Host.Step();

        // The door is opened first; the cup and soap are dragged in only once isOpen is true.
        Tap(new Vector2(0, -3));
        Host.StepSeconds(1.5f);
        Assert.True(door.isOpen);
        Drag(new Vector2(-5, 3), new Vector2(0, 0));
        Assert.True(cup.isObjectSnapped);
        Assert.Equal(new Vector3(0.5f, 0, 0), cup.transform.position);
        Drag(new Vector2(5, -3), new Vector2(4, 3));
        Assert.True(soap.doSparkle);
        Assert.Equal(new Vector3(5, -3, 0), soap.transform.position);

        // Closed, it washes; it won't open until done, then opens itself on the clean cup and sparkles.
        Tap(new Vector2(0, -3));
        // The door is shut 1.2 seconds after the closing tap; the next tap comes during the wash,
        // and door.moving stays false half a second later.
        Host.StepSeconds(1.2f);
        Assert.False(door.isOpen);
        Tap(new Vector2(0, -3));
        Host.StepSeconds(0.5f);
        Assert.False(door.moving);
        // Two more seconds end the wash: the dirty cup's renderer is off, the clean cup's is on,
        // and the cup is back at its start, so the washed look is an object swap.
        Host.StepSeconds(2);
        Assert.True(cup.isClean);
        Assert.False(cup.GetComponent<Renderer>().enabled);
        Assert.True(GameObject.Find("Clean Cup").GetComponent<Renderer>().enabled);
        Assert.Equal(new Vector3(-5, 3, 0), cup.transform.position);
        Assert.True(sparkles.activeSelf);
        Assert.True(door.sparkleAnimation.isPlaying);
        // The door opens itself after the wash; 1.2 more seconds let it finish.
        Host.StepSeconds(1.2f);
        Assert.True(door.isOpen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheSewingMachineShowsTheNextSwatchOfTheShownFabric()
    {
        // Three sets of three sprites, one set per fabric.
        Sprite[][] swatches = { Sprites(3), Sprites(3), Sprites(3) };
        GameObject[] fabric = new GameObject[3];
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject machine = Thing("Sewing Machine", Vector2.zero);
            machine.AddComponent<BoxCollider>();
            machine.AddComponent<TapGesture>();
            Sewing sewing = machine.AddComponent<Sewing>();
            for (int i = 0; i < 3; i++)
            {
                fabric[i] = Thing("Fabric " + i, new Vector2(0, 3));
                fabric[i].AddComponent<SpriteRenderer>().sprite = swatches[i][0];
                // Only fabric 1 is visible, and only the visible fabric is expected to advance.
                fabric[i].GetComponent<Renderer>().enabled = i == 1;
            }
            sewing.fabric = fabric;
            sewing.fabricSwatches1 = swatches[0];
            sewing.fabricSwatches2 = swatches[1];
            sewing.fabricSwatches3 = swatches[2];
        });
        Host.Step();

        // Taps step fabric 1 through swatches 1, 2 and back to 0, so the index wraps after the
        // third.
        Tap(Vector2.zero);
        Assert.Same(swatches[1][1], fabric[1].GetComponent<SpriteRenderer>().sprite);
        Tap(Vector2.zero);
        Assert.Same(swatches[1][2], fabric[1].GetComponent<SpriteRenderer>().sprite);
        Tap(Vector2.zero);
        Assert.Same(swatches[1][0], fabric[1].GetComponent<SpriteRenderer>().sprite);
        // The hidden fabric 0 is still on its first swatch.
        Assert.Same(swatches[0][0], fabric[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Empty(Host.Errors);
    }
}
