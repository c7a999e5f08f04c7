/*
 * Drives the input path from simulated pointer state to object triggers. Each test builds a scene
 * through Host.Build, feeds mouse or touch state through Host.SetMouse and Host.SetTouches, and
 * advances frames with Host.Step. It then checks hidden marker objects that an ACTION_Toggle
 * switches on when a trigger fires. Room sets up the receiving camera and chooses whether
 * InputManager or _NewInputManager with its input objects handles the input. Thing builds a
 * clickable object and wires trigger and toggle pairs onto it. Press, Release and Click step at
 * least one frame after every input change, so each assertion sees the state after that frame has
 * run.
 */
using UnityEngine;
using Xunit;

// The player's mouse and touches reach the objects through the registered cameras, InputManager and the input objects.
public class InputTests : WorldTest
{
    // A room's camera that receives input, and the InputManager (disabled where the touch input objects do the work).
    private static void Room(bool inputManager = true, bool inputObjects = false)
    {
        // Everything is built inside Host.Build. The InputManager switch is set only afterwards,
        // on the instance that build leaves in place.
        Host.Build(() =>
        {
            InputCamera();
            if (inputObjects)
            {
                // Only the touch-object tests create this manager. The other tests leave it out
                // and rely on InputManager alone.
                GameObject manager = new GameObject("_NewInputManager");
                manager.transform.position = new Vector3(-20, -20, 0);
                manager.AddComponent<_NewInputManager>();
            }
        });
        // The touch-object tests pass false here, so the simulated touches are left to the
        // _NewInputManager setup.
        InputManager.Instance.enabled = inputManager;
        // Two frames run before any input arrives, so that the new components have been through
        // Unity's start-up calls.
        Host.Step(2);
    }

    /// <summary>
    /// Builds a marker that starts inactive. The tests point ACTION_Toggle at it, so activeSelf
    /// turning true shows that its action ran an odd number of times.
    /// </summary>
    private static GameObject Hidden(string name)
    {
        // The marker has no collider or renderer. It can never be hit by input itself.
        GameObject target = new GameObject(name);
        target.SetActive(false);
        return target;
    }

    // An object with a box collider at a point; then (trigger, action target) pairs: each trigger runs a toggle of its target.
    private static GameObject Thing<T>(string name, Vector2 at, params object[] chain) where T : SCR_InteractObject
    {
        // Gets no Rigidbody2D here. Tests that reach for one on an SCR_InGameObject thing rely on
        // the added components to supply it.
        GameObject thing = new GameObject(name);
        thing.transform.position = at;
        thing.AddComponent<BoxCollider2D>();
        thing.AddComponent<T>();
        // Reads chain two entries at a time. An odd-length chain makes chain[i + 1] throw, and a
        // non-Type entry at an even index fails the cast. For example, (TRIGGER_OnLongPress, long,
        // CUSTOM_OnShortClick, short) adds two triggers and two toggles, in that order.
        for (int i = 0; i < chain.Length; i += 2)
        {
            thing.AddComponent((System.Type)chain[i]);
            // Each pair adds its own ACTION_Toggle, so one object can carry several toggles with
            // different targets.
            thing.AddComponent<ACTION_Toggle>().Target = (GameObject)chain[i + 1];
        }
        return thing;
    }

    /// <summary>
    /// Sets the button down at a screen point and keeps it down for the given number of frames.
    /// Calling it again with another point moves the held pointer, which is how the pan and
    /// click-threshold tests drag.
    /// </summary>
    private static void Press(Vector2 screen, int frames = 1)
    {
        Host.SetMouse(screen, true);
        Host.Step(frames);
    }

    /// <summary>
    /// Lifts the button at the given screen point. It steps one frame so that handlers of the
    /// release have run before the caller asserts.
    /// </summary>
    private static void Release(Vector2 screen)
    {
        Host.SetMouse(screen, false);
        Host.Step();
    }

    /// <summary>
    /// One frame down and one frame up at the same pixel. There is no movement between them and the
    /// hold is as short as Press allows.
    /// </summary>
    private static void Click(Vector2 screen)
    {
        Press(screen);
        Release(screen);
    }

    /// <summary>
    /// Sets only the finger id, position and phase. Every other Touch field keeps its default
    /// value.
    /// </summary>
    private static Touch Finger(int id, Vector2 at, TouchPhase phase)
    {
        return new Touch { fingerId = id, position = at, phase = phase };
    }

    // Two fingers on either side of a screen point, the given pixels from it.
    private static void TwoFingers(Vector2 at, float offset, TouchPhase phase)
    {
        // The two fingers sit at at − (offset, 0) and at + (offset, 0), so they are 2 × offset
        // apart. An offset of 30 puts them 60 px apart and an offset of 80 puts them 160 px apart.
        Host.SetTouches(Finger(0, at - new Vector2(offset, 0), phase), Finger(1, at + new Vector2(offset, 0), phase));
    }

    [Fact]
    public void AClickOnAnObjectRunsItsClickTriggersAction()
    {
        Room();
        GameObject glow = Hidden("glow");
        Thing<SCR_InteractObject>("lamp", new Vector2(2, 1), typeof(TRIGGER_OnClick), glow);

        // The default 1×1 box around (2, 1) spans x 1.5–2.5 and y 0.5–1.5, so the point (2.2, 0.8)
        // lies inside the lamp.
        Tap(new Vector2(2.2f, 0.8f));

        Assert.True(glow.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APressHeldPastTheLongPressTimeIsALongPressAndNotAShortClick()
    {
        Room();
        GameObject longPressed = Hidden("long");
        GameObject shortClicked = Hidden("short");
        Thing<SCR_InteractObject>("button", Vector2.zero, typeof(TRIGGER_OnLongPress), longPressed, typeof(CUSTOM_OnShortClick), shortClicked);
        // Press and Release take screen pixels, so the object's world position is converted once
        // up front.
        Vector2 at = ScreenPoint(Vector2.zero);

        // After 15 held frames the long press has not fired yet.
        Press(at, 15);
        Assert.False(longPressed.activeSelf);
        // Five more frames bring the hold to 20 frames. The long press is expected by the release,
        // and no short click comes with it.
        Press(at, 5);
        Release(at);
        Assert.True(longPressed.activeSelf);
        Assert.False(shortClicked.activeSelf);

        // A one-frame hold is well short of the long-press time, so only the short-click trigger
        // toggles its target.
        Click(at);
        Assert.True(shortClicked.activeSelf);
    }

    [Fact]
    public void APanFiresThePanTriggerOfItsDirection()
    {
        Room();
        GameObject left = Hidden("left");
        GameObject right = Hidden("right");
        GameObject dial = Thing<SCR_InteractObject>("dial", Vector2.zero, typeof(TRIGGER_OnPan), left, typeof(TRIGGER_OnPan), right);
        // GetComponents returns the triggers in the order Thing added them. Index 0 therefore
        // belongs to the pair aimed at left, and index 1 to the pair aimed at right.
        dial.GetComponents<TRIGGER_OnPan>()[0].Direction = PanDirection.Left;
        dial.GetComponents<TRIGGER_OnPan>()[1].Direction = PanDirection.Right;
        Vector2 at = ScreenPoint(Vector2.zero);

        Press(at);
        // The pointer moves 10 px right per frame for six frames, ending 60 px right with a
        // constant 2 px vertical offset. The motion is almost purely rightward, so only the Right
        // trigger should fire.
        for (int i = 1; i <= 6; i++)
        {
            Press(at + new Vector2(10 * i, 2));
        }
        Release(at + new Vector2(60, 2));

        Assert.True(right.activeSelf);
        Assert.False(left.activeSelf);
    }

    [Fact]
    public void TwoFingersSpreadingOverAnObjectPinchIt()
    {
        Room();
        GameObject zoomed = Hidden("zoomed");
        Thing<SCR_InteractObject>("picture", Vector2.zero, typeof(TRIGGER_OnPinchZoom), zoomed);
        Vector2 at = ScreenPoint(Vector2.zero);

        // The fingers start 60 px apart around the picture. One frame of Began alone must not
        // count as a pinch.
        TwoFingers(at, 30, TouchPhase.Began);
        Host.Step();
        Assert.False(zoomed.activeSelf);
        // Moving the fingers to 160 px apart spreads them over the picture, and that spread fires
        // the pinch-zoom trigger.
        TwoFingers(at, 80, TouchPhase.Moved);
        Host.Step();

        Assert.True(zoomed.activeSelf);
    }

    [Fact]
    public void ADraggedObjectFollowsTheFingerOverAnotherAndReportsTheOverlapOnRelease()
    {
        Room();
        GameObject overB = Hidden("over B");
        GameObject droppedOnB = Hidden("dropped on B");
        GameObject a = null;
        Host.Build(() =>
        {
            // A starts at x = −3 and B at x = 3. Each filter names the other, so A's drag end
            // reacts only to B and B's overlap reacts only to A.
            a = Thing<SCR_InGameObject>("A", new Vector2(-3, 0), typeof(TRIGGER_OnDragEnd), droppedOnB);
            a.GetComponent<TRIGGER_OnDragEnd>().FilterByName = "B";
            GameObject b = Thing<SCR_InGameObject>("B", new Vector2(3, 0), typeof(TRIGGER_OnDragOverlap), overB);
            // B has no gravity, so it stays at (3, 0) while A is carried onto it.
            b.GetComponent<Rigidbody2D>().gravityScale = 0;
            b.GetComponent<TRIGGER_OnDragOverlap>().FilterByName = "A";
        });
        Vector2 to = new Vector2(3, 0.5f);

        // The pointer is still down after the drag. The 40 extra frames let A settle over B.
        Drag(new Vector2(-3, 0), to, 20, release: false);
        Host.Step(40);

        Assert.True(a.GetComponent<SCR_InGameObject>().IsDragging);
        // While it is carried, A is moved to the "Dragging" layer.
        Assert.Equal(LayerMask.NameToLayer("Dragging"), a.layer);
        // A is expected 0.15 above the pointer's world point of (3, 0.5), with 0.3 of tolerance.
        Assert.True(((Vector2)a.transform.position - new Vector2(3, 0.65f)).magnitude < 0.3f, "A at " + a.transform.position);
        Assert.True(overB.activeSelf);
        Assert.False(droppedOnB.activeSelf);

        // Releasing over B ends the drag, and that fires A's drag-end trigger, which is filtered
        // to B.
        Release(ScreenPoint(to));
        Assert.True(droppedOnB.activeSelf);
        Assert.False(a.GetComponent<SCR_InGameObject>().IsDragging);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyAnObjectSmallerThanTheThresholdGrowsWhileHeld()
    {
        Room();
        GameObject cup = null, chest = null;
        Host.Build(() =>
        {
            cup = Thing<SCR_InGameObject>("cup", new Vector2(-3, 0));
            chest = Thing<SCR_InGameObject>("chest", new Vector2(3, 0));
            // The chest's box is 3×3 against the cup's default 1×1. This size difference is what
            // decides which of the two grows.
            chest.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
            cup.GetComponent<Rigidbody2D>().gravityScale = chest.GetComponent<Rigidbody2D>().gravityScale = 0;
        });

        // The cup is still held when its scale is read. It must have grown past 1.3 by then.
        Drag(new Vector2(-3, 0), new Vector2(-3, 1), 10, release: false);
        Assert.True(cup.transform.localScale.x > 1.3f, "cup at " + cup.transform.localScale);
        // The cup is released before the chest is pressed, so only one drag is active at a time.
        Release(ScreenPoint(new Vector2(-3, 1)));
        Drag(new Vector2(3, 0), new Vector2(3, 1), 10, release: false);
        Assert.True(chest.GetComponent<SCR_InGameObject>().IsDragging);
        // The chest is being dragged but keeps a scale of 1 to three decimals.
        Assert.Equal(1f, chest.transform.localScale.x, 3);
    }

    [Fact]
    public void APressOnASpawnerMakesACopyThatTheFingerDragsAway()
    {
        Room();
        GameObject spawner = null;
        Host.Build(() =>
        {
            // The cup stands on a saucer, so it keeps a record of the saucer that the copy takes along.
            GameObject cup = Thing<SCR_InGameObject>("cup", new Vector2(40, 40));
            // The cup and the saucer sit at x = 40, far from the drag, so the copy brought near
            // the origin can later be told apart from them by x < 30.
            cup.GetComponent<Rigidbody2D>().gravityScale = 0;
            Thing<SCR_InGameObject>("saucer", new Vector2(40, 39.5f)).GetComponent<Rigidbody2D>().gravityScale = 0;
            spawner = Thing<SCR_InteractObject>("shelf", new Vector2(-3, -3));
            // TRIGGER_OnDown fires on the press itself. The copy therefore appears while the same
            // pointer is still down and goes on dragging it.
            spawner.AddComponent<TRIGGER_OnDown>();
            spawner.AddComponent<ACTION_SpawnAndDrag>().Spawn = cup;
        });
        Vector2 to = new Vector2(2, 1);

        Drag(new Vector2(-3, -3), to, 10, release: false);
        Host.Step(30);

        // Only SCR_InGameObject instances are searched. The shelf is a plain SCR_InteractObject,
        // and cup and saucer fail x < 30. If no copy was made, Find returns null and the next line
        // throws.
        SCR_InGameObject copy = System.Array.Find(Object.FindObjectsOfType<SCR_InGameObject>(), a => a.transform.position.x < 30);
        Assert.True(copy.IsDragging);
        Assert.True(((Vector2)copy.transform.position - new Vector2(2, 1)).magnitude < 0.3f, "copy at " + copy.transform.position);
        Release(ScreenPoint(to));
        Assert.False(copy.IsDragging);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TouchesThroughTheInputObjectsSendDownAndClickToTheTouchedObject()
    {
        Room(inputManager: false, inputObjects: true);
        GameObject down = Hidden("down");
        GameObject clicked = Hidden("clicked");
        GameObject ball = Thing<SCR_InGameObject>("ball", new Vector2(1, 1), typeof(TRIGGER_OnDown), down, typeof(TRIGGER_OnClick), clicked);
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        Vector2 at = ScreenPoint(new Vector2(1, 1));

        // A single Began touch held for 10 frames should leave an InputObjectSingle in the scene
        // and fire the down trigger, but not the click.
        Host.SetTouches(Finger(0, at, TouchPhase.Began));
        Host.Step(10);
        Assert.NotEmpty(Object.FindObjectsOfType<InputObjectSingle>());
        Assert.True(down.activeSelf);
        Assert.False(clicked.activeSelf);

        // Once the finger ends, three frames are enough for the click to fire and for the
        // InputObjectSingle to be removed.
        Host.SetTouches(Finger(0, at, TouchPhase.Ended));
        Host.Step(3);
        Assert.True(clicked.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<InputObjectSingle>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TwoTouchesThroughTheInputObjectsPinchTheObjectUnderThem()
    {
        Room(inputManager: false, inputObjects: true);
        GameObject zoomed = Hidden("zoomed");
        Thing<SCR_InteractObject>("picture", new Vector2(1, 1), typeof(TRIGGER_OnPinchZoom), zoomed);
        Vector2 at = ScreenPoint(new Vector2(1, 1));

        // Two Began touches 60 px apart are expected to produce an InputObjectZoom rather than
        // single-touch objects.
        TwoFingers(at, 30, TouchPhase.Began);
        Host.Step(10);
        Assert.NotEmpty(Object.FindObjectsOfType<InputObjectZoom>());
        Assert.False(zoomed.activeSelf);
        TwoFingers(at, 80, TouchPhase.Moved);
        Host.Step(3);

        Assert.True(zoomed.activeSelf);
    }

    [Fact]
    public void APressThatMovesPastTheClickThresholdIsNoClick()
    {
        Room();
        GameObject glow = Hidden("glow");
        Thing<SCR_InteractObject>("lamp", Vector2.zero, typeof(TRIGGER_OnClick), glow);
        Vector2 at = ScreenPoint(Vector2.zero);

        // A 25 px move between press and release is past the click threshold, so the glow stays
        // off.
        Press(at);
        Press(at + new Vector2(25, 0));
        Release(at + new Vector2(25, 0));
        Assert.False(glow.activeSelf);

        // A 15 px move still counts as a click. The threshold therefore lies between 15 and 25 px.
        Press(at);
        Press(at + new Vector2(15, 0));
        Release(at + new Vector2(15, 0));
        Assert.True(glow.activeSelf);
    }

    [Fact]
    public void APressOnAnEmptySpotReachesNobodyEvenWhenReleasedOverAnObject()
    {
        Room();
        GameObject glow = Hidden("glow");
        Thing<SCR_InteractObject>("lamp", Vector2.zero, typeof(TRIGGER_OnClick), glow);

        // The point (0, 3) misses the lamp, whose box spans y −0.5 to 0.5.
        Tap(new Vector2(0, 3));
        // This press also starts off the lamp and ends over it. The test expects the press point,
        // not the release point, to decide the receiver.
        Drag(new Vector2(0, 3), Vector2.zero, 1);

        Assert.False(glow.activeSelf);
    }

    [Fact]
    public void TheTopmostOfTwoOverlappingObjectsTakesTheClick()
    {
        Room();
        GameObject backGlow = Hidden("back glow");
        GameObject frontGlow = Hidden("front glow");
        // Both boxes cover x = 0.2: the back one spans −0.5 to 0.5 and the front one spans 0 to 1.
        // Only the front one has a renderer, with sorting order 5.
        GameObject back = Thing<SCR_InteractObject>("back", Vector2.zero, typeof(TRIGGER_OnClick), backGlow);
        GameObject front = Thing<SCR_InteractObject>("front", new Vector2(0.5f, 0), typeof(TRIGGER_OnClick), frontGlow);
        front.AddComponent<SpriteRenderer>().sortingOrder = 5;

        Tap(new Vector2(0.2f, 0));

        Assert.True(frontGlow.activeSelf);
        Assert.False(backGlow.activeSelf);

        // Order 0 is in front of order -1 too: the second click turns the front glow off again.
        front.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // The back lamp now has a renderer at −1. This puts it behind the front one at 0.
        back.AddComponent<SpriteRenderer>().sortingOrder = -1;
        Tap(new Vector2(0.2f, 0));
        Assert.False(frontGlow.activeSelf);
        Assert.False(backGlow.activeSelf);
    }

    [Fact]
    public void OnlyRegisteredCamerasBringInput()
    {
        // This test skips Room. It builds its own Game camera and InputManager but no
        // SCR_CameraReceiveInput.
        GameObject glow = Hidden("glow");
        Camera camera = null;
        Host.Build(() =>
        {
            GameObject cameraObject = new GameObject("Game Camera");
            // The camera sits at z = −10 and is orthographic, so objects at z = 0 are in front of
            // it.
            cameraObject.transform.position = new Vector3(0, 0, -10);
            camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            cameraObject.AddComponent<CameraData>().Type = CameraType.Game;
            new GameObject("InputManager").AddComponent<InputManager>();
            Thing<SCR_InteractObject>("lamp", Vector2.zero, typeof(TRIGGER_OnClick), glow);
        });
        Host.Step(2);

        Click(camera.WorldToScreenPoint(Vector2.zero));
        Assert.False(glow.activeSelf);
        // While no camera is registered, InputWorldPosition has no value for the Game camera type.
        Assert.Null(InputManager.Instance.InputWorldPosition(CameraType.Game));

        // Adding SCR_CameraReceiveInput registers the camera. Two frames let it take effect before
        // the next click.
        camera.gameObject.AddComponent<SCR_CameraReceiveInput>();
        Host.Step(2);
        Click(camera.WorldToScreenPoint(Vector2.zero));
        Assert.True(glow.activeSelf);
        // The click on the screen point of the origin maps back to within 0.01 of the world
        // origin.
        Assert.True(InputManager.Instance.InputWorldPosition(CameraType.Game).Value.magnitude < 0.01f);
    }
}
