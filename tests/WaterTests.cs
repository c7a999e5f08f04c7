/*
 * Tests the water props from start to finish, each in a fresh WorldTest world. Each test builds
 * its scene inside Host.Build and steps the host a little so the components can wake. It then
 * drives them with Tap, Drag or the local Carry through the simulated mouse, and checks graphics,
 * sprite names, scales, particle systems and audio. Thing, Sprites and SpriteOf come in through
 * the static import of CookingTests. Every test ends by asserting that Host.Errors is empty, so an
 * error logged along the way fails the test even when the visible state is right.
 */
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;
using static CookingTests;

// Water — fillable cups, the pitcher and cups, the sink tap and basins, the Ger well and jug, spills.
public class WaterTests : WorldTest
{
    /// <summary>
    /// Makes a named empty object under the parent. SetParent with worldPositionStays false keeps
    /// its local zero offset, so it sits at the parent's position rather than at the world origin.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Drags an object held by the finger (which it follows with a lag) and keeps it there a while before letting go.
    private static void Carry(Vector2 from, Vector2 to, bool release = true)
    {
        // The press stays down through the 20 drag frames and then for 40 more frames at the
        // target point, giving the lagging object time to reach the finger before anything lets
        // go.
        Drag(from, to, 20, false);
        Host.Step(40);
        // With release false the button stays pressed, so a caller can chain several Carry calls
        // into one continuous hold, as the full-cup part of the first test does.
        if (release)
        {
            Host.SetMouse(ScreenPoint(to), false);
            Host.Step();
        }
    }

    // A cup filled by dragging the full pitcher over it, once, and drunk with a tap, to the generic drink sound.
    [Fact]
    public void ACupFillsWhenThePitcherIsDraggedOverItOnceAndIsDrunkOnATap()
    {
        SCR_Fillable cup = null;
        FillableData water = null;
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            GameObject floor = new GameObject("floor");
            floor.transform.position = new Vector3(0, -6, 0);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
            GameObject pitcher = new GameObject("PitcherFull");
            pitcher.transform.position = new Vector3(-4, -4.4f, 0);
            pitcher.AddComponent<BoxCollider2D>();
            pitcher.AddComponent<SCR_InGameObject>();
            GameObject go = new GameObject("Cup");
            go.transform.position = new Vector3(2, -4.4f, 0);
            go.AddComponent<BoxCollider2D>();
            cup = go.AddComponent<SCR_Fillable>();
            cup.EmptyGraphic = Child(go, "empty");
            // The fill type matches the pitcher object by its name, PitcherFull. Its water graphic
            // is a child of the cup that the test expects to be hidden until the first pour.
            water = new FillableData { FillObjectName = "PitcherFull", OnFillGlobalEvent = "CupFilled", Graphic = Child(go, "water") };
            cup.FillTypes = new[] { water };
        });
        // After a second of frames the cup is expected to have made a FillableObject(Clone) child
        // that holds the pour AudioSource, which is found by that exact name.
        Host.StepSeconds(1);
        AudioSource pour = cup.transform.Find("FillableObject(Clone)").GetComponent<AudioSource>();
        Assert.False(water.Graphic.activeSelf);

        // The pitcher starts at (-4,-4.4) and is carried to (2,-3.8), 0.6 above the cup. This
        // single pass is expected to show the water and start the pour sound.
        Carry(new Vector2(-4, -4.4f), new Vector2(2, -3.8f));
        Assert.True(water.Graphic.activeSelf);
        Assert.True(pour.isPlaying);
        // The first pour finishes playing here, so a sound still running from it cannot pass for a
        // second pour.
        Host.StepSeconds(1.5f);

        // Full: a second pour over it does nothing.
        Transform pitcher = GameObject.Find("PitcherFull").transform;
        // These three Carry calls are one hold. The pitcher is lifted to (-4,-3), swept over the
        // now-full cup, then taken back and released. The pour must not play while it is over the
        // cup.
        Carry(pitcher.position, new Vector2(-4, -3), false);
        Carry(new Vector2(-4, -3), new Vector2(2, -3.8f), false);
        Assert.False(pour.isPlaying);
        Carry(new Vector2(2, -3.8f), new Vector2(-4, -3));
        Host.StepSeconds(1.5f);

        // A tap on the full cup drinks it. The ACTION_ToggleFromList index is expected to be 0 and
        // the ACTION_PlayAudio source to be playing. A second later the water is hidden and the
        // empty graphic is shown.
        Tap(cup.transform.position);
        Assert.Equal(0, cup.GetComponent<ACTION_ToggleFromList>().GetIndex());
        Assert.True(cup.GetComponent<ACTION_PlayAudio>().GetComponent<AudioSource>().isPlaying);
        Host.StepSeconds(1);
        Assert.False(water.Graphic.activeSelf);
        Assert.True(cup.EmptyGraphic.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // The pitcher is filled under the running tap, pours into a cup that it is carried over, and the cup is sipped empty.
    [Fact]
    public void ThePitcherFillsAtTheTapAndPoursIntoACupThatIsSippedEmpty()
    {
        WaterPitcher pitcher = null;
        Cups cup = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject tapWater = Thing("tapWater", -4, 3, false);
            GameObject tap = Thing("tap", -4, 3);
            GameObject go = Thing("pitcher", 0, -2);
            go.AddComponent<PanGesture>();
            go.AddComponent<Transformer2D>();
            pitcher = go.AddComponent<WaterPitcher>();
            // The same object serves as both the pitcher and its collider.
            pitcher.pitcher = pitcher.pitcherCollider = go;
            // Four sprites that SpriteOf reads back by name. The pitcher is expected to show s3
            // just after filling, s2 a while later, and s1 after pouring.
            pitcher.pitcherSprites = Sprites(4);
            pitcher.water = tapWater;
            pitcher.objectToInteractWith = tap;
            pitcher.myClip = Resources.Load<AudioClip>("Pour Water");
            GameObject spout = Child(go, "spout");
            // The spout is a trigger with a kinematic Rigidbody, so it can raise trigger contacts
            // against the cup's mouth without physics moving it. It is linked to the pitcher
            // through WaterPitcherPour.pitcher.
            spout.AddComponent<BoxCollider>().isTrigger = true;
            spout.AddComponent<Rigidbody>().isKinematic = true;
            spout.AddComponent<Animation>();
            spout.AddComponent<WaterPitcherPour>().pitcher = pitcher;
            GameObject cupObject = Thing("cup", 4, -2.5f);
            cupObject.AddComponent<TapGesture>();
            cup = cupObject.AddComponent<Cups>();
            cup.cupSprites = Sprites(2);
            cup.cupRenderer = cupObject.GetComponent<SpriteRenderer>();
            GameObject mouth = Child(cupObject, "mouth");
            // The cup's mouth is a trigger 0.7 above the cup's centre, tagged Pour, which the
            // spout reaches when the pitcher is carried to (4,-1).
            mouth.transform.localPosition = new Vector3(0, 0.7f, 0);
            mouth.tag = "Pour";
            mouth.AddComponent<BoxCollider>().isTrigger = true;
        });
        Host.Step(2);

        // Dragging the pitcher to (-4,2.2), just under the tap at (-4,3), fills it. It shows s3 at
        // once and s2 after 2.2 seconds.
        Drag(new Vector2(0, -2), new Vector2(-4, 2.2f));
        Assert.True(pitcher.isFull);
        Assert.Equal("s3", SpriteOf(pitcher.gameObject));
        Host.StepSeconds(2.2f);
        Assert.Equal("s2", SpriteOf(pitcher.gameObject));

        // Carried over the cup, the pitcher pours once, and both the cup and the pitcher move to
        // sprite s1.
        Drag(new Vector2(-4, 2.2f), new Vector2(4, -1));
        Assert.Equal("s1", SpriteOf(cup.gameObject));
        Assert.Equal("s1", SpriteOf(pitcher.gameObject));
        // The tap lands at (4,-2.9), below the mouth, on the cup body that holds the TapGesture.
        // One sip takes the cup from s1 to s0.
        Tap(new Vector2(4, -2.9f));
        Assert.Equal("s0", SpriteOf(cup.gameObject));
        Assert.Empty(Host.Errors);
    }

    // The tap runs into the sink; a cup standing in it drinks the water until full, then the sink's water rises, and drains away.
    [Fact]
    public void TheSinkTapFillsTheSinkAndACupInItAndTheSinkDrainsWhenTurnedOff()
    {
        SinkPourTap tap = null;
        OutdoorSink sink = null;
        OutdoorSinkCup cup = null;
        Host.Build(() =>
        {
            InputCamera(6);
            tap = Thing("tap", -3, 3).AddComponent<TapGesture>().gameObject.AddComponent<SinkPourTap>();
            tap.pourStream = new GameObject("stream").AddComponent<ParticleSystem>();
            GameObject basin = Thing("basin", 0, -2);
            sink = basin.AddComponent<OutdoorSink>();
            // The sink water starts at a y scale of 0.1, the level the asserts later treat as
            // drained.
            sink.fillObject = Thing("sinkWater", 0, -2, false);
            sink.fillObject.transform.localScale = new Vector3(1, 0.1f, 1);
            sink.fillCollider = basin.GetComponent<Collider>();
            tap.pourTo = sink;
            // The cup stands 0.2 to the right of the basin's centre and lists the sink as the one
            // it drains from.
            GameObject cupObject = Thing("cup", 0.2f, -2);
            cup = cupObject.AddComponent<OutdoorSinkCup>();
            cup.drainFrom = new[] { sink };
            cup.fullSprite = Thing("cupFull", 0.2f, -2, false).GetComponent<SpriteRenderer>();
        });
        Host.Step(2);

        Tap(new Vector2(-3, 3));
        Assert.True(tap.pourStream.isPlaying);
        // After three seconds of pouring the sink is still at 0.1, because the cup standing in it
        // takes the water first.
        Host.StepSeconds(3);
        Assert.Equal(0.1f, sink.fillObject.transform.localScale.y, 2);
        Assert.False(cup.fullSprite.enabled);
        // Eight seconds later the cup is full and its full sprite is enabled. After three seconds
        // more the sink level has passed 0.3.
        Host.StepSeconds(8);
        Assert.True(cup.full);
        Assert.True(cup.fullSprite.enabled);
        Host.StepSeconds(3);
        Assert.True(sink.fillObject.transform.localScale.y > 0.3f);

        // A second tap turns the stream off. Twelve seconds later the sink is back at 0.1, to
        // three decimals.
        Tap(new Vector2(-3, 3));
        Assert.False(tap.pourStream.isPlaying);
        Host.StepSeconds(12);
        Assert.Equal(0.1f, sink.fillObject.transform.localScale.y, 3);
        Assert.Empty(Host.Errors);
    }

    // The basin's faucet raises the water a step every three seconds up to its top, and drains it when turned off.
    [Fact]
    public void TheBasinFaucetRaisesTheWaterInStepsAndDrainsItWhenTurnedOff()
    {
        FillWaterBasin basin = null;
        Host.Build(() =>
        {
            InputCamera(6);
            basin = Thing("faucet", 3, 3).AddComponent<TapGesture>().gameObject.AddComponent<FillWaterBasin>();
            basin.waterFaucet = new GameObject("faucetWater").AddComponent<ParticleSystem>();
            basin.tapWater = Thing("basinWater", 0, -3, false).GetComponent<SpriteRenderer>();
            // The basin water starts at a y scale of 0.2, centred at y -3.
            basin.tapWater.transform.localScale = new Vector3(1, 0.2f, 1);
        });
        Host.Step(2);
        Transform water = basin.tapWater.transform;

        Tap(new Vector2(3, 3));
        Assert.True(basin.waterFaucet.isPlaying);
        // Just past three seconds the level has taken one step, with the scale going from 0.2 to
        // 0.4 and the centre rising by the same 0.2, from -3 to -2.8.
        Host.StepSeconds(3.1f);
        Assert.Equal(0.4f, water.localScale.y, 3);
        Assert.Equal(-2.8f, water.position.y, 3);
        // Nine seconds later the steps at about 6, 9 and 12 seconds would have reached 1.0, but
        // the level is held at its top of 0.8.
        Host.StepSeconds(9);
        Assert.Equal(0.8f, water.localScale.y, 3);

        Tap(new Vector2(3, 3));
        Assert.False(basin.waterFaucet.isPlaying);
        // Once turned off, the level falls one step in about three seconds, from 0.8 to 0.6.
        // Within twelve seconds more it is back near its starting 0.2.
        Host.StepSeconds(3.1f);
        Assert.Equal(0.6f, water.localScale.y, 3);
        Host.StepSeconds(12);
        Assert.True(water.localScale.y < 0.21f);
        Assert.Empty(Host.Errors);
    }

    // Pumping the well's lever sets the well pumping and the lever swings back; the jug shows the fill state the well's animation reached.
    [Fact]
    public void PumpingTheWellLeverPumpsTheWellAndTheJugShowsItsFillState()
    {
        GerWellLever lever = null;
        Animator well = null;
        GerWaterJug jug = null;
        Host.Build(() =>
        {
            InputCamera(8);
            well = new GameObject("well").AddComponent<Animator>();
            well.gameObject.AddComponent<GerWellController>().waterPS = new GameObject("wellWater").AddComponent<ParticleSystem>();
            GameObject leverObject = Thing("lever", -4, 2);
            leverObject.AddComponent<SimplePanGesture>();
            lever = leverObject.AddComponent<GerWellLever>();
            lever.well = well.gameObject;
            GameObject jugObject = Thing("jug", 2, -6);
            jugObject.AddComponent<Animator>();
            jug = jugObject.AddComponent<SimplePanGesture>().gameObject.AddComponent<GerWaterJug>();
            jug.sRenderer = jugObject.GetComponent<SpriteRenderer>();
            jug.sprites = Sprites(4);
        });
        Host.Step(2);

        // The lever is pulled two units down over ten frames and then released in place.
        Drag(new Vector2(-4, 2), new Vector2(-4, 0), 10, false);
        Host.SetMouse(ScreenPoint(new Vector2(-4, 0)), false);
        Host.Step();
        // The well's Animator is expected to be in its FillPump state, and the lever's local z
        // rotation to have swung back to 0.
        Assert.True(well.GetCurrentAnimatorStateInfo(0).IsName("FillPump"));
        Assert.Equal(0f, lever.transform.localRotation.eulerAngles.z, 3);

        // The jug's sprite follows its Animator state. Forcing FillState2 is expected to show
        // sprite s2 on the next frame.
        jug.GetComponent<Animator>().Play("FillState2");
        Host.Step();
        Assert.Equal("s2", SpriteOf(jug.gameObject));
        Assert.Empty(Host.Errors);
    }

    // A quick sideways drag of the bucket spills some of it; a slow drag spills nothing.
    [Fact]
    public void AQuickSidewaysDragSpillsTheBucketAndASlowOneDoesNot()
    {
        SpillLiquid spill = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject bucket = Thing("bucket", -5, 0);
            bucket.AddComponent<SimplePanGesture>();
            spill = bucket.AddComponent<SpillLiquid>();
            spill.particle = new GameObject("splash").AddComponent<ParticleSystem>();
            spill.sprite = Thing("water", -5, 0, false).transform;
        });
        Host.Step(2);
        // The splash is stopped after setup, so isPlaying afterwards reflects only what the drags
        // cause.
        spill.particle.Stop();

        // Ten units over 20 frames counts as slow: there is no splash and the water sprite's x
        // scale stays at 1. The same ten units over 3 frames is quick enough to spill.
        Drag(new Vector2(-5, 0), new Vector2(5, 0), 20);
        Assert.Equal(1f, spill.sprite.localScale.x, 3);
        Assert.False(spill.particle.isPlaying);
        Drag(new Vector2(-5, 0), new Vector2(5, 0), 3);
        Assert.True(spill.particle.isPlaying);
        Assert.True(spill.sprite.localScale.x < 0.9f);
        // rotation.z is a quaternion component, equal to sin of half the angle about z. A value
        // above 0.5 means the splash has turned more than 60 degrees.
        Assert.True(spill.particle.transform.rotation.z > 0.5f);
        Assert.Empty(Host.Errors);
    }

    // The pan may be on another object, as a handle: a quick drag of it spills the bucket.
    [Fact]
    public void AQuickDragOfTheHandleSpillsTheBucket()
    {
        SpillLiquid spill = null;
        Host.Build(() =>
        {
            InputCamera(6);
            spill = Thing("bucket", 5, 5, false).AddComponent<SpillLiquid>();
            // The bucket has no pan of its own. Its pan field points at the SimplePanGesture on
            // the handle at (-5,0), which is where the drag starts.
            spill.pan = Thing("handle", -5, 0).AddComponent<SimplePanGesture>();
            spill.particle = new GameObject("splash").AddComponent<ParticleSystem>();
            spill.sprite = Thing("water", -5, 0, false).transform;
        });
        Host.Step(2);
        Drag(new Vector2(-5, 0), new Vector2(5, 0), 3);
        Assert.True(spill.sprite.localScale.x < 0.9f);
        Assert.Empty(Host.Errors);
    }
}
