/*
 * Builds small scenes through the shared Host and checks toy, cloth and rope behaviour. Each test
 * puts its objects together inside Host.Build, advances time with Step or StepSeconds, and drives
 * the pointer with Drag, Tap and SetMouse. It then asserts on positions, renderers, audio and the
 * components created along the way. Most tests end by requiring Host.Errors to be empty. Room,
 * Obj, Thing and NewSprite are the shared builders, and Room runs first wherever a floor or audio
 * is needed.
 */
using System.Linq;
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// Toys, music and cloth — record player, piggy bank, rolling ball, toy and clothing boxes, fireworks, ornaments, mail,
// ropes, cloth, blanket and curtain.
public class ToyTests : WorldTest
{
    // A room: input, audio and a floor whose top is at y = -4.
    private static void Room()
    {
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            GameObject floor = Obj("Floor", 0, -5);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        });
        // Two frames pass before the caller starts building its own objects.
        Host.Step(2);
    }

    private static GameObject Obj(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Makes a sprite object at a 2D point with a box collider of the given size and an
    /// SCR_InGameObject; parent may be null, as the firework and mail tests pass, which leaves a
    /// root object.
    /// </summary>
    private static GameObject Thing(string name, Transform parent, Vector2 at, Vector2 size)
    {
        GameObject thing = Obj(name, at.x, at.y);
        thing.transform.parent = parent;
        thing.AddComponent<SpriteRenderer>().sprite = NewSprite();
        thing.AddComponent<BoxCollider2D>().size = size;
        thing.AddComponent<SCR_InGameObject>();
        return thing;
    }

    private static Sprite NewSprite(int size = 100)
    {
        // The rect covers the whole size-by-size texture and the pivot is its centre. At
        // Sprite.Create's default of 100 pixels per unit, the default 100-pixel sprite is one
        // world unit wide.
        return Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Runs once with the toy box and once with the clothing box, on the same layout and the same
    /// assertions.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ABoxGathersWhatIsDroppedInItAndATapSpillsItBackFromWhereItWas(bool clothing)
    {
        Room();
        GameObject box = null;
        GameObject ball = null;
        Host.Build(() =>
        {
            GameObject bedroom = new GameObject("Bedroom");
            // The box's 0.6 height centred at y -3.7 puts its bottom at -4.0, exactly on the
            // floor's top.
            box = Thing("Box", bedroom.transform, new Vector2(3, -3.7f), new Vector2(2, 0.6f));
            GameObject area = new GameObject("Box Area");
            area.transform.parent = box.transform;
            // The area is centred at (3, -2.7) and spans x 2.1 to 3.9 and y -3.5 to -1.9. Both the
            // drop point (2.8, -2) and the later tap point lie inside it.
            area.transform.localPosition = new Vector3(0, 1, 0);
            area.AddComponent<BoxCollider2D>().size = new Vector2(1.8f, 1.6f);
            area.AddComponent<TRIGGER_OnClick>();
            if (clothing)
            {
                area.AddComponent<CUSTOM_ClothingBox>().Parent = box.GetComponent<SCR_InGameObject>();
            }
            else
            {
                area.AddComponent<Custom_ToyBox>().Parent = box.GetComponent<SCR_InGameObject>();
            }
            ball = Thing("Ball", bedroom.transform, new Vector2(-3, -3.7f), new Vector2(0.6f, 0.6f));
        });
        Host.StepSeconds(1);
        // The ball is dragged from its resting place at x -3 to just inside the top of the box
        // area, then held there for twenty more frames.
        Drag(ball.transform.position, new Vector2(2.8f, -2), 20, false);
        Host.Step(20);
        Host.SetMouse(ScreenPoint(new Vector2(2.8f, -2)), false);
        // dropped keeps the last position seen while the ball was still active, which is where the
        // spilled ball must reappear.
        Vector3 dropped = ball.transform.position;
        // The Time.time bound ends the wait if the ball never disappears, so the test fails at the
        // assertion below instead of looping.
        while (ball.activeSelf && Time.time < 5)
        {
            dropped = ball.transform.position;
            Host.Step();
        }
        Assert.False(ball.activeSelf);
        Host.StepSeconds(1);

        // Tapping the centre of the box area asks the box to give its contents back.
        Tap(new Vector2(3, -2.7f));
        while (!ball.activeSelf && Time.time < 10)
        {
            Host.Step();
        }
        // The ball must come back where it vanished, to two decimal places, not at the box or its
        // original spot.
        Assert.Equal(dropped.x, ball.transform.position.x, 2);
        Assert.Equal(dropped.y, ball.transform.position.y, 2);
        Host.StepSeconds(0.3f);
        // A short moment after spilling, the ball is still moving upward, so it is thrown out
        // rather than just placed.
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARecordDraggedOntoThePlayerPlaysAndTheKnobPausesIt()
    {
        RecordPlayer player = null;
        GameObject record = null;
        AudioSource radio = null;
        TRIGGER_OnDirectEvent radioOn = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject turntable = Obj("Record Player", 2, 0);
            turntable.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            turntable.AddComponent<AudioSource>().playOnAwake = false;
            player = turntable.AddComponent<RecordPlayer>();
            // playing starts out true, yet the disc graphic is expected to be hidden after the
            // first frames.
            player.playing = true;
            player.playingGraphic = new GameObject("Disc").AddComponent<SpriteRenderer>();
            GameObject knob = Obj("Knob", 3.5f, -1.5f);
            knob.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
            knob.AddComponent<TapGesture>();
            knob.AddComponent<RecordPlayerKnob>();
            record = Obj("Record", -3, 0);
            record.AddComponent<BoxCollider>();
            record.AddComponent<SpriteRenderer>();
            record.AddComponent<PanGesture>();
            record.AddComponent<Transformer2D>();
            record.AddComponent<Record>().music = Resources.Load<AudioClip>("song");
            radio = new GameObject("Radio").AddComponent<AudioSource>();
            radio.clip = Resources.Load<AudioClip>("tune");
            radio.mute = true;
            radioOn = radio.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
            radio.gameObject.AddComponent<CUSTOM_PlayRecord>();
        });
        Host.Step(2);
        Assert.False(player.playingGraphic.enabled);

        // Dragging the record from (-3, 0) onto the turntable at (2, 0) should load its "song"
        // clip into the player's AudioSource and start it.
        Drag(new Vector2(-3, 0), new Vector2(2, 0));
        AudioSource music = player.GetComponent<AudioSource>();
        Assert.Equal("song", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.True(player.playingGraphic.enabled);
        // The record itself is hidden and snapped back to its start point while its music plays on
        // the turntable.
        Assert.False(record.GetComponent<Renderer>().enabled);
        Assert.Equal(new Vector3(-3, 0, 0), record.transform.position);
        Host.Step(10);
        // 355 is -5 degrees wrapped into the 0–360 range of eulerAngles, so after ten frames the
        // disc has turned clockwise by five degrees.
        Assert.Equal(355, player.playingGraphic.transform.eulerAngles.z, 1);

        // Two taps on the knob at (3.5, -1.5) toggle the music off and then on again.
        Tap(new Vector2(3.5f, -1.5f));
        Assert.False(music.isPlaying);
        Tap(new Vector2(3.5f, -1.5f));
        Assert.True(music.isPlaying);

        // The radio starts muted. Firing its trigger runs the CUSTOM_PlayRecord placed after it,
        // which must both play and unmute it.
        radioOn.ExternalActivate();
        Assert.True(radio.isPlaying && !radio.mute);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheHammerHeldOnThePiggyBankBreaksItAndAResetMendsIt()
    {
        PiggyBank bank = null;
        GameObject hammer = null;
        SpriteRenderer pig = null;
        SpriteRenderer piece = null;
        Host.Build(() =>
        {
            GameObject holder = new GameObject("Piggy Bank");
            holder.AddComponent<BoxCollider>();
            holder.AddComponent<AudioSource>();
            pig = new GameObject("Pig").AddComponent<SpriteRenderer>();
            pig.gameObject.AddComponent<AudioSource>();
            pig.gameObject.AddComponent<TapGesture>();
            pig.gameObject.AddComponent<SimplePanGesture>();
            // An empty sounds array gives AudioScript nothing to play.
            pig.gameObject.AddComponent<AudioScript>().sounds = new AudioClip[0];
            piece = new GameObject("Piece").AddComponent<SpriteRenderer>();
            hammer = Obj("Hammer", 5, 0);
            hammer.AddComponent<BoxCollider>();
            bank = holder.AddComponent<PiggyBank>();
            bank.hammer = hammer;
            bank.piggyBank = pig.gameObject;
            bank.piggyBankPeices = new[] { piece.gameObject };
            bank.coins = new ActionObjectToSpecificObject[0];
            bank.smashSound = Resources.Load<AudioClip>("smash");
        });
        Host.Step();
        Assert.False(piece.enabled);

        // The hammer is placed half a unit from the bank and left there. It must stay in place for
        // about two seconds before the bank breaks.
        hammer.transform.position = new Vector3(0.5f, 0, 0);
        // At 1.9 seconds the pig must still be whole, and by 2.2 seconds it must be broken, so the
        // break falls between the two.
        Host.StepSeconds(1.9f);
        Assert.True(pig.enabled);
        Host.StepSeconds(0.3f);
        Assert.False(pig.enabled);
        Assert.False(pig.GetComponent<AudioScript>().enabled);
        Assert.True(piece.enabled);
        Assert.True(bank.GetComponent<AudioSource>().isPlaying);

        // Reset is called directly and must show the whole pig again and hide the pieces, with no
        // time passing.
        bank.Reset();
        Assert.True(pig.enabled);
        Assert.False(piece.enabled);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void APanSetsTheBallRollingAndItSlowsDown(float side)
    {
        Rigidbody ball = null;
        Host.Build(() =>
        {
            InputCamera(6);
            GameObject go = new GameObject("Ball");
            go.AddComponent<BoxCollider>();
            ball = go.AddComponent<Rigidbody>();
            // Gravity is off, so any change in the ball's speed comes from RollingBall alone.
            ball.useGravity = false;
            go.AddComponent<PanGesture>();
            RollingBall rolling = go.AddComponent<RollingBall>();
            rolling.ballRigidBody = go;
            rolling.ballPosition = go.transform;
        });
        // A two-unit drag over five steps is expected to leave a velocity of 20 in the drag
        // direction, compared at zero decimal places.
        Drag(Vector2.zero, new Vector2(2 * side, 0), 5);
        Assert.Equal(20 * side, ball.velocity.x, 0);
        Host.StepSeconds(1);
        // After one second the speed must have dropped below 20 but stayed at least 5, and the
        // ball must have travelled more than 5 units.
        Assert.InRange(ball.velocity.x * side, 5, 19);
        Assert.True(ball.transform.position.x * side > 5);
    }

    [Fact]
    public void AFireworkDroppedLaunchesItsBurstAndAnOrnamentKeepsSwinging()
    {
        Room();
        GameObject ornament = null;
        Host.Build(() =>
        {
            GameObject rocket = Thing("Rocket", null, new Vector2(-2, 0), Vector2.one);
            rocket.AddComponent<CUSTOM_FireworkGeneric>().FireworkPrefabs = new[] { Resources.Load<GameObject>("CFXM_MagicPoof") };
            ornament = Obj("Ornament", 3, 2);
            ornament.AddComponent<CircleCollider2D>();
            ornament.AddComponent<CUSTOM_OrnamentShake>();
            // The hinge's local anchor (0, 1) sits at world (3, 3), one unit above the ornament's
            // centre.
            ornament.AddComponent<HingeJoint2D>().anchor = new Vector2(0, 1);
        });
        Drag(new Vector2(-2, 0), new Vector2(0, 2), 10);
        GameObject burst = GameObject.Find("CFXM_MagicPoof");
        Assert.NotNull(burst);
        Assert.True(burst.GetComponent<ParticleSystem>().isPlaying);

        // Angular velocity is checked every two seconds for six seconds, so the swing must last
        // rather than die out after the first shake.
        for (int i = 0; i < 3; i++)
        {
            Host.StepSeconds(2);
            Assert.NotEqual(0, ornament.GetComponent<Rigidbody2D>().angularVelocity);
        }
        // The hinge point must still be at (3, 3), to one decimal place, after all that swinging.
        Assert.Equal(0, Vector2.Distance(ornament.transform.TransformPoint(new Vector2(0, 1)), new Vector2(3, 3)), 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MailDraggedIntoTheMailboxFoldsAwayWithASoundAndIsGone()
    {
        Room();
        GameObject mail = null;
        Host.Build(() =>
        {
            GameObject slot = Thing("MailArea", null, new Vector2(3, 0), new Vector2(2, 2));
            slot.layer = LayerMask.NameToLayer("CollideWithDragging");
            // The slot is a kinematic trigger on the CollideWithDragging layer, so the letter
            // passes into it instead of bouncing off.
            slot.GetComponent<Rigidbody2D>().isKinematic = true;
            slot.GetComponent<Collider2D>().isTrigger = true;
            mail = Thing("Letter Dragged", null, new Vector2(-3, 0), Vector2.one);
            mail.AddComponent<AudioSource>();
            mail.AddComponent<CUSTOM_Mail>().mailSound = Resources.Load<AudioClip>("mail");
        });
        Drag(new Vector2(-3, 0), new Vector2(3, 0), 20, false);
        // The letter turns kinematic as soon as it reaches the slot, before any more time passes.
        Assert.True(mail.GetComponent<Rigidbody2D>().isKinematic);
        Host.StepSeconds(1.2f);
        // About a second later the letter has shrunk to zero width and its mail sound is playing.
        Assert.Equal(0, mail.transform.localScale.x, 2);
        Assert.True(mail.GetComponent<AudioSource>().isPlaying);
        Host.StepSeconds(2);
        // Unity's overloaded == reports a destroyed object as null, while Assert.Null would check
        // the bare reference, so == is used to confirm the letter was destroyed.
        Assert.True(mail == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARopeHangsBetweenItsHooksAndFollowsAPulledPoint()
    {
        Room();
        SCR_Rope rope = null;
        Host.Build(() =>
        {
            rope = new GameObject("Rope").AddComponent<SCR_Rope>();
            rope.StartAttach = Obj("Hook A", -3, 2).AddComponent<Rigidbody2D>();
            rope.EndAttach = Obj("Hook B", 3, 2).AddComponent<Rigidbody2D>();
            // Both hooks are kinematic so they stay at y 2 while the rope settles.
            rope.StartAttach.isKinematic = rope.EndAttach.isKinematic = true;
        });
        Host.StepSeconds(2);
        // The rope builds six points: the two ends at the hooks and four between them. The inner
        // four must sag below the hooks but stay above y -1.
        Assert.Equal(6, rope.Points.Count);
        Assert.Equal("Material_Rope", rope.GetComponent<LineRenderer>().sharedMaterial.name);
        Assert.Equal("Interior", rope.GetComponent<LineRenderer>().sortingLayerName);
        Assert.All(rope.Points.Skip(1).Take(4), p => Assert.InRange(p.position.y, -1, 1.9f));

        // Pulling point 2 down to y -3 must drag it below -1.5 and tilt the neighbouring points,
        // while the start point stays on hook A.
        Drag(rope.Points[2].position, new Vector2(0, -3), 20, false);
        Host.Step(20);
        Assert.True(rope.Points[2].position.y < -1.5f);
        Assert.True(rope.Points[3].position.y < rope.Points[4].position.y);
        Assert.Equal(new Vector3(-3, 2, 0), rope.Points[0].position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ADrawnRopeGrowsFromItsStartAlongTheFingerThenFallsAndCanBeCleared()
    {
        RopeLegacy rope = null;
        CUSTOM_DestroyRope clear = null;
        Host.Build(() =>
        {
            InputCamera(6);
            // The template segment sits at y 50, away from the area being drawn and checked.
            GameObject segment = Obj("Segment", 0, 50);
            segment.AddComponent<SpriteRenderer>().sprite = NewSprite(20);
            segment.AddComponent<Rigidbody>().isKinematic = true;
            GameObject floor = Obj("Floor", 0, -4);
            rope = new GameObject("Rope").AddComponent<RopeLegacy>();
            rope.prefab = segment;
            rope.startingPointX = -4;
            rope.startingPointY = 3;
            rope.collisionLayer = floor.transform;
            rope.ropeAmount = 100;
            clear = rope.gameObject.AddComponent<CUSTOM_DestroyRope>();
            clear.destroyObject = rope;
        });
        Host.Step();
        // Drawing from near the start point along y 3 lays segments in a line to the right of the
        // first. The first is fixed at the configured start point with z set to -1.
        Drag(new Vector2(-3.8f, 3), new Vector2(2, 3), 5, false);
        Assert.True(rope.prefabs.Count > 10);
        Assert.Equal(new Vector3(-4, 3, -1), rope.prefabs[0].transform.position);
        Assert.All(rope.prefabs.Skip(1), s => Assert.True(s.transform.position.x > rope.prefabs[0].transform.position.x));
        Assert.All(rope.prefabs, s => Assert.Equal(3, s.transform.position.y, 1));

        // Sixty frames after the pointer is released, every segment has to settle between y -4.2
        // and -3.9, against the collisionLayer transform at y -4.
        Host.SetMouse(ScreenPoint(new Vector2(2, 3)), false);
        Host.Step(60);
        Assert.All(rope.prefabs, s => Assert.InRange(s.transform.position.y, -4.2f, -3.9f));

        clear.OnEvent();
        // Unity's Destroy takes effect at the end of the frame, so one step runs before checking
        // that no cloned segment remains.
        Host.Step();
        Assert.Empty(rope.prefabs);
        Assert.Null(GameObject.Find("Segment(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PickedUpClothTurnsIntoAMovingMeshAndBackToItsSpriteAtRest()
    {
        Room();
        GameObject shirt = null;
        Host.Build(() =>
        {
            shirt = Obj("Shirt", 0, -3.5f);
            shirt.AddComponent<SpriteRenderer>().sprite = NewSprite();
            shirt.AddComponent<BoxCollider2D>().size = Vector2.one;
            shirt.AddComponent<SCR_Cloth>();
        });
        Host.StepSeconds(1);
        // At rest the shirt is shown as its plain sprite and no ClothController exists yet.
        Assert.True(shirt.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(Object.FindObjectOfType<ClothController>());

        Drag(new Vector2(0, -3.5f), new Vector2(1, 1), 20, false);
        ClothController cloth = Object.FindObjectOfType<ClothController>();
        Assert.NotNull(cloth);
        Assert.False(shirt.GetComponent<SpriteRenderer>().enabled);
        Mesh mesh = cloth.GetComponent<MeshFilter>().mesh;
        // Picking the shirt up swaps its sprite for a nine-vertex cloth mesh, with the first
        // vertex mapped to the top-left texture corner (0, 1).
        Assert.Equal(9, mesh.vertices.Length);
        Assert.Equal(new Vector2(0, 1), mesh.uv[0]);
        // The corners trail behind the shirt as it is carried up and to the right.
        Vector3 corner = cloth.Points[8].transform.position;
        Assert.True(corner.y < shirt.transform.position.y - 0.5f);

        Host.Step(60);
        // After the pointer is released and four seconds pass, the cloth mesh object is gone and
        // the sprite is shown again.
        Host.SetMouse(ScreenPoint(new Vector2(1, 1)), false);
        Host.StepSeconds(4);
        Assert.Null(Object.FindObjectOfType<ClothController>());
        Assert.True(shirt.GetComponent<SpriteRenderer>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClothCarriedOutOfARoomStillTurnsIntoAMeshInTheNextRoom()
    {
        // Each pass loads a new scene and repeats the pick-up, so cloth creation must still work
        // after an earlier room's cloth was left behind.
        for (int room = 0; room < 2; room++)
        {
            Host.LoadScene("Room " + room);
            Room();
            Host.Build(() =>
            {
                GameObject shirt = Obj("Shirt", 0, -3.5f);
                shirt.AddComponent<SpriteRenderer>().sprite = NewSprite();
                shirt.AddComponent<BoxCollider2D>().size = Vector2.one;
                shirt.AddComponent<SCR_Cloth>();
            });
            Host.StepSeconds(1);
            Drag(new Vector2(0, -3.5f), new Vector2(1, 1));
            Assert.NotNull(Object.FindObjectOfType<ClothController>());
        }
        // Loading a third scene after both rooms must also log no errors.
        Host.LoadScene("Hall");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABlanketHangsFromItsTopRowAndItsMeshFollowsAPulledCorner()
    {
        Room();
        SCR_Blanket holder = null;
        Host.Build(() =>
        {
            holder = new GameObject("Blanket Holder").AddComponent<SCR_Blanket>();
            holder.transform.position = new Vector3(1, 2, 0);
            // A 3 by 2 blanket centred at (1, 2) has its top edge at y 3. Points[0] is expected to
            // hang just below that, between 2.85 and 3.
            holder.Size = new Vector2(3, 2);
            holder.SortingLayer = "Interior";
            holder.OrderInLayer = 4;
        });
        Host.StepSeconds(2);
        BlanketController blanket = holder.GetComponentInChildren<BlanketController>();
        Assert.Equal("Interior", blanket.GetComponent<MeshRenderer>().sortingLayerName);
        Assert.Equal(4, blanket.GetComponent<MeshRenderer>().sortingOrder);
        Assert.InRange(blanket.Points[0].transform.position.y, 2.85f, 3);
        Assert.InRange(blanket.Points[8].transform.position.y, 0.5f, 1f);
        Mesh mesh = blanket.GetComponent<MeshFilter>().mesh;
        // The generated mesh has 121 vertices, with sorting layer and order copied from the
        // holder.
        Assert.Equal(121, mesh.vertices.Length);

        // Points[8] is dragged toward (4, -2). After thirty frames the mesh bounds must extend
        // past x 3 and below y 0, so the mesh follows the pulled point.
        Drag(blanket.Points[8].transform.position, new Vector2(4, -2), 20, false);
        Host.Step(30);
        Assert.True(mesh.bounds.max.x > 3f);
        Assert.True(mesh.bounds.min.y < 0f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACurtainStretchesBetweenItsTwoHandles()
    {
        // Built without Host.Build and advanced with one Step after each handle move.
        SCR_Curtain curtain = new GameObject("Curtain").AddComponent<SCR_Curtain>();
        curtain.Target = curtain.gameObject.AddComponent<SpriteRenderer>();
        curtain.Target.sprite = NewSprite();
        curtain.Left = new GameObject("Left").transform;
        curtain.Right = new GameObject("Right").transform;
        curtain.Left.position = new Vector3(-2, 0, 0);
        curtain.Right.position = new Vector3(2, 0, 0);
        Host.Step();
        // With the one-unit-wide sprite, handles at -2 and 2 give an x scale equal to their
        // distance, 4.
        Assert.Equal(4, curtain.transform.localScale.x, 3);

        curtain.Left.position = new Vector3(1, 0, 0);
        Host.Step();
        // Moving the left handle to 1 puts the curtain at the midpoint (1 + 2) / 2 = 1.5 and
        // shrinks its scale to the new distance, 1.
        Assert.Equal(1.5f, curtain.transform.position.x, 3);
        Assert.Equal(1, curtain.transform.localScale.x, 3);
    }
}
