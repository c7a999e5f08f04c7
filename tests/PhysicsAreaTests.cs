/*
 * Builds small physics scenes through Host.Build and checks, after stepping, where bodies come to
 * rest and which area scripts took effect. Room sets up the shared camera, audio and floor. Thing,
 * Area and Hidden make the pieces, and Drag moves a thing with the base class's pointer drag. Most
 * tests call Room first, build their own objects in a second Build, step for a set time, and
 * compare positions with tolerances around resting heights worked out from the sizes. Every test
 * ends by asserting that Host collected no errors.
 */
using UnityEngine;
using Xunit;

// Objects that enter and leave physics areas change as the area scripts say; bodies fall, land and collide.
public class PhysicsAreaTests : WorldTest
{
    // A room: a camera that receives input, the InputManager, the AudioManager and a floor whose top is at y = -4.
    private static void Room()
    {
        Host.Build(() =>
        {
            InputCamera(6);
            Audio();
            GameObject floor = new GameObject("Floor");
            floor.transform.position = new Vector3(0, -5, 0);
            // The floor is centred at y -5 and is 2 high, so it spans -6..-4 and its top is at -4.
            // A 1-unit box therefore rests centred at -3.5.
            floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        });
        Host.Step(2);
    }

    // A physical object (a box, or a circle) that the player can drag.
    private static GameObject Thing(string name, Vector2 at, float size = 1, bool round = false)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = at;
        if (round)
        {
            // The radius is half the size, so size is the diameter for circles and the side length
            // for boxes, and both shapes reach the same height.
            thing.AddComponent<CircleCollider2D>().radius = size / 2;
        }
        else
        {
            thing.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        // Thing adds no Rigidbody2D itself, yet callers read one with GetComponent<Rigidbody2D>
        // straight after building. The tests rely on SCR_InGameObject bringing it.
        thing.AddComponent<SCR_InGameObject>();
        return thing;
    }

    // An area (a kinematic trigger box) with the given script.
    private static T Area<T>(string name, Vector2 at, Vector2 size) where T : Component
    {
        GameObject area = new GameObject(name);
        area.transform.position = at;
        area.AddComponent<BoxCollider2D>().size = size;
        // Only a collider and the script are added here. The script is returned so callers can set
        // its fields or reach its gameObject.
        return area.AddComponent<T>();
    }

    /// <summary>
    /// Makes an inactive object to serve as an ACTION_Toggle target. Because it starts off,
    /// activeSelf shows whether the toggle has run an odd number of times.
    /// </summary>
    private static GameObject Hidden(string name)
    {
        GameObject target = new GameObject(name);
        target.SetActive(false);
        return target;
    }

    // Presses on the object, drags it to the point in steps (keeping the finger there a while), and lifts the finger.
    private static void Drag(GameObject thing, Vector2 to, bool release = true)
    {
        // The base-class overload moves the pointer in 20 steps and is told not to release. The 40
        // steps that follow keep the object held at the target before any release.
        Drag(thing.transform.position, to, 20, release: false);
        Host.Step(40);
        if (release)
        {
            // The finger lifts at the same screen point where the drag ended, so the object is let
            // go where it was held.
            Host.SetMouse(ScreenPoint(to), false);
            Host.Step();
        }
    }

    [Fact]
    public void ADroppedObjectComesToRestOnTheFloor()
    {
        Room();
        GameObject box = null;
        GameObject ball = null;
        Host.Build(() =>
        {
            box = Thing("box", new Vector2(-2, 2));
            // The 20° tilt makes the box land on a corner, so the tilt check below shows that it
            // settled flat.
            box.transform.rotation = Quaternion.Euler(0, 0, 20);
            ball = Thing("ball", new Vector2(2, 0), 1, true);
        });
        Host.StepSeconds(4);

        // Floor top -4 plus half the 1-unit size gives -3.5. This is the same for the ball, whose
        // radius is 0.5.
        Assert.InRange(box.transform.position.y, -3.56f, -3.44f);
        // eulerAngles.z lies in 0..360. Modulo 90 folds every flat pose (0, 90, 180, 270) to near
        // 0 or near 90, so any side down passes.
        float tilt = box.transform.eulerAngles.z % 90;
        Assert.True(tilt < 2 || tilt > 88, "tilted " + tilt);
        Assert.InRange(ball.transform.position.y, -3.56f, -3.44f);
        // A low speed shows the body is at rest, not merely passing through -3.5 at the moment of
        // the check.
        Assert.True(box.GetComponent<Rigidbody2D>().velocity.magnitude < 0.3f);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.magnitude < 0.3f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnObjectDroppedIntoAContainerBecomesItsContentAndLeavesItWhenDraggedOut()
    {
        Room();
        SCR_ContainsArea basket = null;
        GameObject cup = null;
        GameObject chair = null;
        Host.Build(() =>
        {
            // The basket area spans x -1.5..1.5 and y -4..-2, so it sits on the floor.
            basket = Area<SCR_ContainsArea>("basket", new Vector2(0, -3), new Vector2(3, 2));
            CUSTOM_MaxSizeContainer container = basket.gameObject.AddComponent<CUSTOM_MaxSizeContainer>();
            container.ContentsLayer = "";
            container.FilterByName = "";
            container.ContentsSpriteLayer = "Interior";
            container.InitialContents = new GameObject[0];
            container.ContentsIntercollision = true;
            // The 0.8 cup falls from y 1 and rests centred at -3.6, fully within the basket's box.
            // The 2.5 chair on the floor reaches from -4 up to -1.5, above the box's top at -2,
            // and from x 0.25 to 2.75, past its right edge, so it can never lie fully inside.
            cup = Thing("cup", new Vector2(0, 1), 0.8f);
            cup.AddComponent<SpriteRenderer>();
            chair = Thing("chair", new Vector2(1.5f, 1), 2.5f);
        });
        Host.StepSeconds(3);

        // The cup is inside, drawn behind the basket's front; the chair, too big for it, is not its content.
        Assert.Contains(cup.GetComponent<SCR_InGameObject>(), basket.FullyOverlapping);
        Assert.Equal("Interior", cup.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(-100, cup.GetComponent<SpriteRenderer>().sortingOrder);
        // The presence of CUSTOM_LeaveContainerOnDragStart is used as the sign of being content,
        // so the chair must not carry one.
        Assert.Null(chair.GetComponent<CUSTOM_LeaveContainerOnDragStart>());

        // release: false keeps the finger down, so the checks that follow see the state during the
        // drag. The drag start alone must restore the Default layer and order 0 and take the cup
        // out of FullyOverlapping.
        Drag(cup, new Vector2(-5, 2), release: false);
        Assert.Equal("Default", cup.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(0, cup.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.DoesNotContain(cup.GetComponent<SCR_InGameObject>(), basket.FullyOverlapping);
        // The cup is released at x -5, well left of the basket's edge at -1.5. It must fall
        // outside the basket and stay without the content marker.
        Host.SetMouse(ScreenPoint(new Vector2(-5, 2)), false);
        Host.StepSeconds(2);
        Assert.True(cup.transform.position.x < -3);
        Assert.Null(cup.GetComponent<CUSTOM_LeaveContainerOnDragStart>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BuoyancySlowsAndLiftsABodyInWater()
    {
        Room();
        GameObject duck = null;
        Host.Build(() =>
        {
            // The water spans x -5..5 and y -4..0, from the floor top up to 0, so the duck
            // starting at 1.5 falls into it.
            Area<SCR_BuoyancyArea>("water", new Vector2(0, -2), new Vector2(10, 4));
            duck = Thing("duck", new Vector2(-2, 1.5f));
            duck.GetComponent<Rigidbody2D>().mass = 0.2f;
        });
        float deepest = float.PositiveInfinity;
        // The lowest centre height is tracked over 75 single steps because the dip is brief and a
        // reading at the end alone would miss it.
        for (int i = 0; i < 75; i++)
        {
            Host.Step();
            deepest = Mathf.Min(deepest, duck.transform.position.y);
        }
        // While in the water, the body's drag reads 0.2 to three decimals.
        Assert.Equal(0.2f, duck.GetComponent<Rigidbody2D>().drag, 3);
        Host.StepSeconds(0.5f);

        // Without the water it would lie on the floor (at -3.5); in it, it turns back before the floor and rises.
        Assert.InRange(deepest, -3.4f, -0.5f);
        // Being more than 1 unit above its lowest point half a second later shows that the duck
        // rose back, not just that it stopped.
        Assert.True(duck.transform.position.y > deepest + 1, "at " + duck.transform.position.y + " after " + deepest);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHangableObjectHangsOnAHookAndUnhooksWhenDragged()
    {
        Room();
        SCR_HangableArea hook = null;
        GameObject coat = null;
        Host.Build(() =>
        {
            // The hook is a small 0.4 square centred at (0, 2). The coat starts 1.5 above it and
            // falls onto it.
            hook = Area<SCR_HangableArea>("hook", new Vector2(0, 2), new Vector2(0.4f, 0.4f));
            coat = Thing("coat", new Vector2(0, 3.5f));
            // AttachPoint is given in the coat's own frame, 0.4 above its centre.
            coat.AddComponent<SCR_Hangable>().AttachPoint = new Vector2(0, 0.4f);
        });
        Host.StepSeconds(4);

        Assert.True(coat.GetComponent<SCR_Hangable>().IsHanging);
        Assert.True(Vector2.Distance(coat.transform.position, new Vector2(0, 1.7f)) < 0.3f, "coat at " + coat.transform.position);

        // Drag releases at (3, 0), away from the hook. Hanging must already be off straight after
        // the release, before the coat has fallen.
        Drag(coat, new Vector2(3, 0));
        Assert.False(coat.GetComponent<SCR_Hangable>().IsHanging);
        Host.StepSeconds(2);
        // Once unhooked, the coat lies on the floor: -4 + 0.5 = -3.5.
        Assert.InRange(coat.transform.position.y, -3.6f, -3.4f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABreakableObjectHitHardEnoughIsReplacedByItsBrokenPrefab()
    {
        Room();
        // The broken template is a plain scene object placed far off at (50, 50).
        // FindObjectsOfType also returns it, so the search below leaves it out.
        GameObject broken = new GameObject("vase broken");
        broken.transform.position = new Vector3(50, 50, 0);
        GameObject vase = null;
        GameObject cup = null;
        Host.Build(() =>
        {
            // The kinematic 2-unit table spans x -1..1 and y -4..-2 and stays put, so both
            // breakables land on its top at -2.
            GameObject table = Thing("table", new Vector2(0, -3), 2);
            table.GetComponent<Rigidbody2D>().isKinematic = true;
            vase = Thing("vase", new Vector2(-0.7f, 14), 0.8f);
            vase.AddComponent<SCR_Breakable>().BrokenPrefab = broken;
            cup = Thing("cup", new Vector2(0.7f, 0), 0.8f);
            cup.AddComponent<SCR_Breakable>().BrokenPrefab = broken;
        });
        Host.StepSeconds(2.5f);

        // The vase fell 15 m (17 m/s); the cup only 2 m: it stays whole on the table.
        Assert.True(vase == null);
        // Exactly one spawned "vase broken" must exist besides the template. It lies near where
        // the vase struck, at x -0.7 and table top -2 plus half its 0.8 size.
        Transform piece = Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "vase broken" && t.gameObject != broken));
        Assert.True(Vector2.Distance(piece.position, new Vector2(-0.7f, -1.6f)) < 1, "piece at " + piece.position);
        Assert.True(cup != null);
        // The cup rests whole on the table, centred at -2 + 0.4 = -1.6.
        Assert.InRange(cup.transform.position.y, -1.65f, -1.55f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OverlapPhysicsDurationFiresOnceTheObjectHasBeenInsideForItsTime()
    {
        Room();
        GameObject lamp = Hidden("lamp");
        GameObject ball = null;
        Host.Build(() =>
        {
            GameObject pad = new GameObject("pad");
            pad.transform.position = new Vector2(0, -3.5f);
            // A default BoxCollider2D is 1 x 1, so the pad spans y -4..-3 and sits on the floor.
            pad.AddComponent<BoxCollider2D>().isTrigger = true;
            // The pad is made kinematic so it keeps its place instead of falling with the body
            // that SCR_InGameObject gives it.
            pad.AddComponent<SCR_InGameObject>().GetComponent<Rigidbody2D>().isKinematic = true;
            TRIGGER_OnOverlapPhysicsDuration timer = pad.AddComponent<TRIGGER_OnOverlapPhysicsDuration>();
            timer.Duration = new float[] { 1f };
            timer.FilterByName = "";
            pad.AddComponent<ACTION_Toggle>().Target = lamp;
            ball = Thing("ball", new Vector2(0, -1.5f), 1, true);
        });

        // The ball falls 1.5 m into the pad (0.55 s) and lies there.
        Host.StepSeconds(1.4f);
        // At 1.4 s the ball has been inside for about 1.4 - 0.55 = 0.85 s, which is under the 1 s
        // duration.
        Assert.False(lamp.activeSelf);
        Host.StepSeconds(0.3f);
        // At 1.7 s it has been inside for about 1.15 s, so the timer has fired.
        Assert.True(lamp.activeSelf);
        Host.StepSeconds(2);
        // The lamp is still on two seconds later. A second firing would have toggled it off, so
        // this shows the trigger fired only once.
        Assert.True(lamp.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnObjectDisabledInsideAnAreaEndsItsOverlapAndOverlapsAgainWhenEnabled()
    {
        Room();
        GameObject lamp = Hidden("lamp");
        GameObject toy = null;
        Host.Build(() =>
        {
            // The toy box spans y -4..-2. The toy falls into it, and the toggle switches the lamp
            // on.
            Area<TRIGGER_ContainsAnyArea>("toy box", new Vector2(0, -3), new Vector2(3, 2)).gameObject.AddComponent<ACTION_Toggle>().Target = lamp;
            toy = Thing("toy", new Vector2(0, -1));
        });
        Host.StepSeconds(1);
        Assert.True(lamp.activeSelf);

        toy.SetActive(false);
        Host.Step();
        // One step after the toy is disabled, its overlap has ended and the toggle has flipped the
        // lamp off.
        Assert.False(lamp.activeSelf);
        toy.SetActive(true);
        Host.Step(2);
        // Enabled again in the same place, the toy overlaps within two steps and the lamp turns
        // back on.
        Assert.True(lamp.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnObjectReleasedInsideAnotherPassesThroughItUntilTheyPart()
    {
        Room();
        GameObject shelf = null;
        GameObject book = null;
        Host.Build(() =>
        {
            shelf = Thing("shelf", new Vector2(0, 0), 1);
            // The shelf becomes a 4 x 1 box centred at the origin, with its top at 0.5 and its
            // bottom at -0.5. Being kinematic, it stays put.
            shelf.GetComponent<BoxCollider2D>().size = new Vector2(4, 1);
            shelf.GetComponent<Rigidbody2D>().isKinematic = true;
            // The 0.6 book starts on the floor, left of the shelf, and rests centred at -4 + 0.3 =
            // -3.7.
            book = Thing("book", new Vector2(-4, -3.5f), 0.6f);
        });
        Host.Step(5);

        // Dragged into the shelf's upper half (a dragged object meets only the border and other dragged ones) and let go there, it hops, falls
        // back and on through the shelf to the floor, where a push out of the shelf would have put it on top.
        Drag(book, new Vector2(1, -0.05f), release: false);
        Assert.True(Vector2.Distance(book.transform.position, new Vector2(1, 0.1f)) < 0.1f, "held at " + book.transform.position);
        Host.SetMouse(ScreenPoint(new Vector2(1, -0.05f)), false);
        Host.StepSeconds(2);
        // -3.7 is the floor under the shelf, not the shelf top, where the book would sit at 0.8.
        Assert.InRange(book.transform.position.y, -3.75f, -3.65f);
        // No DisableCollisionController may remain on the book once the two have parted.
        Assert.Empty(book.GetComponents<DisableCollisionController>());

        // Once apart they meet again: dropped from above, the book lands on the shelf.
        book.transform.position = new Vector2(1, 2);
        Host.StepSeconds(2);
        // The shelf top 0.5 plus half the book's 0.6 gives 0.8, so the book now collides with the
        // shelf again.
        Assert.InRange(book.transform.position.y, 0.75f, 0.85f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AOneDirectionBoardLetsABodyThroughFromBelowButNotFromAbove()
    {
        Room();
        GameObject rising = null;
        GameObject falling = null;
        Host.Build(() =>
        {
            GameObject board = new GameObject("drawer bottom");
            // The board is 8 x 0.2 at the origin, so its top is at 0.1.
            board.AddComponent<BoxCollider2D>().size = new Vector2(8, 0.2f);
            board.AddComponent<SCR_OneDirectionObject>();
            rising = Thing("rising", new Vector2(-2, -3.5f), 0.6f, true);
            falling = Thing("falling", new Vector2(2, 2), 0.6f, true);
        });
        // The velocity is set after Build, on the body SCR_InGameObject gave. An upward speed of
        // 11 from -3.5 carries the body well past the board.
        rising.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 11);
        Host.StepSeconds(0.6f);

        // Being above 0.8 within 0.6 s shows that the rising body passed up through the board.
        Assert.True(rising.transform.position.y > 0.8f, "rising at " + rising.transform.position);
        // The falling body lands on top of the board: 0.1 + 0.3 = 0.4.
        Assert.InRange(falling.transform.position.y, 0.35f, 0.45f);
        Host.StepSeconds(2);
        // The rising body, on coming back down, also lands on top at 0.4.
        Assert.InRange(rising.transform.position.y, 0.35f, 0.45f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnAppleDroppedIntoABasketLiesInsideItAndIsCarriedWithIt()
    {
        Room();
        GameObject basket = null;
        GameObject apple = null;
        Host.Build(() =>
        {
            // A U, 3 wide and 2 high, with walls and a bottom 0.3 thick, standing on the floor.
            basket = new GameObject("basket");
            basket.transform.position = new Vector2(0, -3);
            basket.AddComponent<PolygonCollider2D>().points = new[]
            {
                new Vector2(-1.5f, -1), new Vector2(1.5f, -1), new Vector2(1.5f, 1), new Vector2(1.2f, 1),
                new Vector2(1.2f, -0.7f), new Vector2(-1.2f, -0.7f), new Vector2(-1.2f, 1), new Vector2(-1.5f, 1),
            };
            // Size 2.4 x 1.7 matches the hollow: between the inner wall faces at x ±1.2, and from
            // the inner bottom at -0.7 up to the rim at 1.
            basket.AddComponent<SCR_Basket>().Size = new Vector2(2.4f, 1.7f);
            apple = Thing("apple", new Vector2(0, 1), 0.6f, true);
        });
        Host.StepSeconds(3);
        // The inner bottom is at -3 - 0.7 = -3.7 in the world, and the apple's radius of 0.3 puts
        // its centre at -3.4.
        Assert.InRange(apple.transform.position.y, -3.45f, -3.35f);

        // Grabbed in its hollow and carried up and aside, slowly, the basket takes the apple along in it.
        Drag(new Vector2(0, -3), new Vector2(4, -1), 60, release: false);
        Host.Step(30);
        // The apple is measured in the basket's local frame, so the check holds however the basket
        // has moved or turned.
        Vector3 inside = basket.transform.InverseTransformPoint(apple.transform.position);
        Assert.True(basket.transform.position.x > 3.5f, "basket at " + basket.transform.position);
        // The apple must be between the walls and in the lower part of the hollow, below local y
        // 0.
        Assert.True(Mathf.Abs(inside.x) < 1.2f && inside.y > -0.7f && inside.y < 0, "apple at " + inside);
        Assert.Empty(Host.Errors);
    }

    // Two copies of one thing (one sorting order) falling side by side: the lower one is drawn in front.
    [Fact]
    public void TwoFallingCopiesOfOneThingAreSortedByHeight()
    {
        // No Room is built here, so there is no floor and both copies fall freely for the half
        // second.
        SpriteRenderer[] copies = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            // Copy 0 starts at (0, 0) and copy 1 at (2, 3), above it.
            copies[i] = Thing("jar", new Vector2(2 * i, 3 * i)).AddComponent<SpriteRenderer>();
            copies[i].sortingOrder = 5;
            copies[i].gameObject.AddComponent<CUSTOM_LayerSortObjects>();
        }
        Host.StepSeconds(0.5f);
        // The lower copy 0 must end with the higher sortingOrder, so it is drawn in front.
        Assert.True(copies[0].sortingOrder > copies[1].sortingOrder);
        Assert.Empty(Host.Errors);
    }
}
