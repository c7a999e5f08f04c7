/*
 * Each test builds its objects inside Host.Build, advances simulated time with Host.Step or
 * Host.StepSeconds, and taps through TRIGGER_OnDirectEvent.ExternalActivate or a screen Tap. Event
 * arrays are filled with Counter triggers that share a string list, so the list's contents and
 * order show which events were raised and when. Assertions then read poses, active flags, sorting
 * orders and sprite alpha at chosen times, and most tests end by requiring Host.Errors to be
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Tweened toggles, doors, drawers and lids move between their two poses over time and fire their events.
public class AnimTests : WorldTest
{
    /// <summary>
    /// Builds a standalone object carrying a TRIGGER_OnDirectEvent and an ACTION_Notify whose
    /// Notify lambda appends the given name to the shared list. The returned trigger goes into a
    /// component's event slot, and tests compare the list against the names they expect, in the
    /// order they expect.
    /// </summary>
    private static TRIGGER_OnDirectEvent Counter(List<string> fired, string name)
    {
        GameObject go = new GameObject(name);
        TRIGGER_OnDirectEvent trigger = go.AddComponent<TRIGGER_OnDirectEvent>();
        go.AddComponent<ACTION_Notify>().Notify = () => fired.Add(name);
        return trigger;
    }

    // An angle in degrees as -180..180.
    private static float Signed(float degrees)
    {
        // C# % keeps the sign of the dividend, so the +540 makes the value positive before the
        // second %. For example, 350 gives (350 + 540) % 360 - 180 = -10, and -30 gives (-30 +
        // 540) % 360 - 180 = -30.
        return (degrees % 360f + 540f) % 360f - 180f;
    }

    /// <summary>
    /// eulerAngles.y is reported in 0..360, so a swing to -120 would read as 240. Signed turns it
    /// back into -120, which lets tests compare against negative hinge angles.
    /// </summary>
    private static float Yaw(Transform t)
    {
        return Signed(t.eulerAngles.y);
    }

    [Fact]
    public void ADoorSwingsOpenOverItsDurationIgnoresTapsMeanwhileAndClosesFiringItsEvents()
    {
        List<string> fired = new List<string>();
        TRIGGER_OnDirectEvent tap = null;
        ANIM_DoorOpenableArea door = null;
        GameObject inside = null;
        // Build runs the lambda to create the scene, and the captured locals are assigned inside
        // it so the test body can reach the created objects afterwards.
        Host.Build(() =>
        {
            GameObject room = new GameObject("room");
            GameObject cupboard = new GameObject("cupboard");
            cupboard.transform.parent = room.transform;
            cupboard.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            cupboard.AddComponent<SpriteRenderer>().sortingOrder = 4;
            tap = cupboard.AddComponent<TRIGGER_OnDirectEvent>();
            door = cupboard.AddComponent<ANIM_DoorOpenableArea>();
            door.PivotType = DoorPivotType.Left;
            door.OpenAmount = 120;
            door.OpenSortingIndex = 9;
            door.Renderers = new Renderer[0];
            // The shelf collider sits under this holder, and the test expects it inactive until
            // the door opens and inactive again once the door has closed.
            door.Colliders = new GameObject("shelves");
            inside = new GameObject("shelf");
            inside.AddComponent<BoxCollider2D>();
            inside.transform.parent = door.Colliders.transform;
            door.OnOpenStart = new[] { Counter(fired, "open start") };
            door.OnOpenFinish = new[] { Counter(fired, "open finish") };
            door.OnCloseStart = new[] { Counter(fired, "close start") };
            door.OnCloseFinish = new[] { Counter(fired, "close finish") };
        });
        // A short settling step lets the door apply its closed state before the first assertion.
        Host.StepSeconds(0.1f);
        Assert.False(inside.activeSelf);
        SpriteRenderer sprite = door.GetComponent<SpriteRenderer>();

        tap.ExternalActivate();
        // The open-start event is expected as soon as the tap is made, before any time has passed.
        Assert.Equal(new[] { "open start" }, fired);
        Assert.True(inside.activeSelf);
        // While open, the sprite takes OpenSortingIndex (9), and the closed check later expects
        // the original 4 back.
        Assert.Equal(9, sprite.sortingOrder);
        Host.StepSeconds(0.5f);
        float halfway = Yaw(door.transform);
        // Only a range is checked midway, so the easing of the swing is left open.
        Assert.InRange(halfway, 30f, 100f);
        // This tap lands while the door is still moving. The checks that follow require the swing
        // to finish at 120 with no close events, so the tap must be ignored.
        tap.ExternalActivate();
        Host.StepSeconds(0.6f);
        Assert.Equal(120f, Yaw(door.transform), 0.1f);
        Assert.Equal(new[] { "open start", "open finish" }, fired);

        tap.ExternalActivate();
        // 1.1 s allows the full close swing plus some slack.
        Host.StepSeconds(1.1f);
        Assert.Equal(0f, Yaw(door.transform), 0.1f);
        Assert.Equal(new[] { "open start", "open finish", "close start", "close finish" }, fired);
        Assert.False(inside.activeSelf);
        Assert.Equal(4, sprite.sortingOrder);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnInterruptibleToggleTurnsBackMidwayAndFiresItsCloseFinishOnce()
    {
        List<string> fired = new List<string>();
        GameObject drawer = null;
        TRIGGER_OnDirectEvent tap = null;
        Host.Build(() =>
        {
            drawer = new GameObject("drawer");
            GameObject end = new GameObject("end");
            end.transform.position = new Vector3(4, 0, 0);
            tap = drawer.AddComponent<TRIGGER_OnDirectEvent>();
            ANIM_ToggleBetweenTransforms slide = drawer.AddComponent<ANIM_ToggleBetweenTransforms>();
            slide.EndTransform = end.transform;
            slide.OnCloseFinish = new[] { Counter(fired, "closed") };
        });

        // The toggle starts where the drawer stands (x 0) and heads for EndTransform at x 4.
        tap.ExternalActivate();
        Host.StepSeconds(0.5f);
        float x = drawer.transform.position.x;
        Assert.InRange(x, 1f, 3f);
        // A second tap midway must reverse the slide at once: after one step x is already smaller,
        // and no close-finish has fired yet.
        tap.ExternalActivate();
        Host.Step();
        Assert.True(drawer.transform.position.x < x);
        Assert.Empty(fired);
        Host.StepSeconds(0.6f);
        // The drawer must land exactly back on the start, at which point the close-finish event
        // fires.
        Assert.Equal(0f, drawer.transform.position.x);
        Assert.Equal(new[] { "closed" }, fired);

        tap.ExternalActivate();
        Host.StepSeconds(1.1f);
        Assert.Equal(4f, drawer.transform.position.x);
        // Opening again fires nothing, because only OnCloseFinish is wired, so the single entry
        // shows close-finish was raised once.
        Assert.Single(fired);
    }

    [Fact]
    public void AFadedSpriteIsHiddenOnlyWhenItHasFadedOut()
    {
        SpriteRenderer sprite = null;
        ANIM_FadeSprite fade = null;
        Host.Build(() =>
        {
            GameObject glow = new GameObject("glow");
            sprite = glow.AddComponent<SpriteRenderer>();
            glow.AddComponent<TRIGGER_OnDirectEvent>();
            fade = glow.AddComponent<ANIM_FadeSprite>();
            fade.Duration = 0.5f;
        });
        Host.Step();
        // The sprite starts fully transparent.
        Assert.Equal(0f, sprite.color.a);

        // Fading in over Duration 0.5 s, so 0.6 s of stepping is enough to reach full alpha.
        fade.Play(true);
        Host.StepSeconds(0.6f);
        Assert.Equal(1f, sprite.color.a);
        Assert.True(sprite.enabled);

        fade.Play(false);
        // Halfway through the fade-out the renderer must still be enabled. Only after the full
        // fade, at alpha 0, is it disabled.
        Host.StepSeconds(0.3f);
        Assert.True(sprite.enabled);
        Host.StepSeconds(0.3f);
        Assert.Equal(0f, sprite.color.a);
        Assert.False(sprite.enabled);
    }

    [Fact]
    public void TheToiletLidTellsWhenItStartsOpeningAndClosing()
    {
        List<string> fired = new List<string>();
        GameObject lid = null;
        TRIGGER_OnDirectEvent tap = null;
        Host.Build(() =>
        {
            lid = new GameObject("lid");
            tap = lid.AddComponent<TRIGGER_OnDirectEvent>();
            CUSTOM_ToiletLid anim = lid.AddComponent<CUSTOM_ToiletLid>();
            anim.Open = Counter(fired, "open");
            anim.Close = Counter(fired, "close");
        });
        Host.Step();

        tap.ExternalActivate();
        // The lid's open event fires on the tap itself, not when the motion ends.
        Assert.Equal(new[] { "open" }, fired);
        Host.StepSeconds(1.1f);
        // The open pose is a local z rotation of 80 degrees, read through Signed because
        // eulerAngles.z is reported in 0..360.
        Assert.Equal(80f, Signed(lid.transform.localRotation.eulerAngles.z), 0.01f);
        tap.ExternalActivate();
        Host.StepSeconds(1.1f);
        Assert.Equal(new[] { "open", "close" }, fired);
        Assert.Equal(0f, Signed(lid.transform.localRotation.eulerAngles.z), 0.01f);
    }

    [Fact]
    public void ADrawerHidesWhatItHoldsWhenClosedAndShowsItWithAPuffWhenOpened()
    {
        GameObject closed = null;
        GameObject open = null;
        GameObject cup = null;
        TRIGGER_OnDirectEvent tap = null;
        Host.Build(() =>
        {
            GameObject room = new GameObject("room");
            GameObject drawer = new GameObject("drawer");
            drawer.transform.parent = room.transform;
            drawer.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
            closed = new GameObject("closed");
            closed.transform.parent = drawer.transform;
            // With Sprite.Create's default of 100 pixels per unit, the 200x100 texture is 2x1
            // units, the same size as the drawer's collider. The open sprite is 2x2 units, shifted
            // down by half a unit.
            closed.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(200, 100), new Rect(0, 0, 200, 100), new Vector2(0.5f, 0.5f));
            open = new GameObject("open");
            open.transform.parent = drawer.transform;
            open.transform.localPosition = new Vector3(0, -0.5f, 0);
            open.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(200, 200), new Rect(0, 0, 200, 200), new Vector2(0.5f, 0.5f));
            tap = drawer.AddComponent<TRIGGER_OnDirectEvent>();
            ACTION_OpenableDrawer action = drawer.AddComponent<ACTION_OpenableDrawer>();
            action.ClosedGraphic = closed;
            action.OpenGraphic = open;

            cup = new GameObject("cup");
            // The cup sits inside the drawer's area and is expected to be hidden once the scene
            // settles.
            cup.transform.position = new Vector3(0.3f, 0, 0);
            cup.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            cup.AddComponent<Rigidbody2D>();
            cup.AddComponent<SpriteRenderer>().sortingOrder = 7;
            cup.AddComponent<SCR_InGameObject>();
        });
        Host.StepSeconds(0.1f);
        Assert.True(closed.activeSelf);
        Assert.False(open.activeSelf);
        Assert.False(cup.activeSelf);

        tap.ExternalActivate();
        Assert.False(closed.activeSelf);
        Assert.True(open.activeSelf);
        Assert.True(cup.activeSelf);
        // The particle object is looked up both with and without the "(Clone)" suffix that
        // Instantiate adds to copies.
        GameObject puff = GameObject.Find("Particles_EnterExitCabinet(Clone)") ?? GameObject.Find("Particles_EnterExitCabinet");
        Assert.NotNull(puff);
        // The puff appears at the revealed cup and takes the cup's sorting order, 7.
        Assert.Equal(cup.transform.position, puff.transform.position);
        Assert.Equal(7, puff.GetComponent<Renderer>().sortingOrder);
        Host.StepSeconds(2.1f);
        // UnityEngine.Object overloads ==, so a destroyed puff compares equal to null even though
        // the C# reference is still held. Assert.Null would not see that.
        Assert.True(puff == null);

        tap.ExternalActivate();
        Assert.True(closed.activeSelf);
        Assert.False(cup.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AContainDoorSwingsOnItsHingeTurnsBackWhenTappedAgainAndSwapsWhatIsShown()
    {
        List<string> fired = new List<string>();
        DoorController door = null;
        TRIGGER_OnDirectEvent tap = null;
        Host.Build(() =>
        {
            GameObject root = new GameObject("fridge door");
            tap = root.AddComponent<TRIGGER_OnDirectEvent>();
            door = root.AddComponent<DoorController>();
            // Creates each named part as a child of the door root.
            System.Func<string, GameObject> child = name =>
            {
                GameObject go = new GameObject(name);
                go.transform.parent = root.transform;
                return go;
            };
            door.ContainOpen = child("Contain Open").AddComponent<LegacyContainArea>();
            door.ContainClosed = child("Contain Closed").AddComponent<LegacyContainArea>();
            door.ContainOpenBehind = child("Contain Open Behind").AddComponent<LegacyContainArea>();
            door.OpenSnapshot = Counter(fired, "open snapshot");
            door.ClosedSnapshot = Counter(fired, "closed snapshot");
            door.Animate = root.AddComponent<SCR_AnimateNumber>();
            door.HingeRotate = child("Hinge");
            door.OpenHolder = child("Open Holder");
            door.ClosedHolder = child("Closed Holder");
            door.CloseGraphic = child("Close Graphic");
            door.EnableWhenOpen = child("Enable When Open");
            door.EnableWhenClosed = child("Enable When Closed");
        });
        Host.StepSeconds(0.5f);
        // Before any tap, the behind-area must be inactive.
        Assert.False(door.ContainOpenBehind.gameObject.activeSelf);

        tap.ExternalActivate();
        Host.Step();
        // One tap raises the open snapshot first and then the closed snapshot, within a single
        // step.
        Assert.Equal(new[] { "open snapshot", "closed snapshot" }, fired);
        Assert.True(door.ContainOpenBehind.gameObject.activeSelf);
        Assert.False(door.ContainOpen.gameObject.activeSelf);
        Host.StepSeconds(0.8f);
        // The hinge swings to a negative yaw, so Yaw's signed form is needed for this range.
        Assert.InRange(Yaw(door.HingeRotate.transform), -170f, -90f);
        // While swung open, the closed holder is shown and the open holder is hidden, the reverse
        // of the rest state checked later.
        Assert.True(door.ClosedHolder.activeSelf);
        Assert.False(door.OpenHolder.activeSelf);

        tap.ExternalActivate();
        Host.StepSeconds(1f);
        // After the second tap the hinge returns exactly to 0, and every part goes back to its
        // rest state.
        Assert.Equal(0f, Yaw(door.HingeRotate.transform), 0.01f);
        Assert.True(door.OpenHolder.activeSelf);
        Assert.True(door.EnableWhenOpen.activeSelf);
        Assert.False(door.EnableWhenClosed.activeSelf);
        Assert.True(door.ContainOpen.gameObject.activeSelf);
        Assert.False(door.ContainOpenBehind.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AContainDoorOpensAndClosesOnATapAndHidesWhatItHoldsWhileClosed()
    {
        SCR_ContainDoor fridge = null;
        GameObject milk = null;
        Host.Build(() =>
        {
            InputCamera();
            Audio();
            GameObject door = new GameObject("fridge");
            // Each part is a child of the door at world x, with a 2x3 collider so a screen Tap at
            // that x can hit it.
            System.Func<string, float, GameObject> part = (name, x) =>
            {
                GameObject go = new GameObject(name);
                go.transform.parent = door.transform;
                go.transform.position = new Vector3(x, 0, 0);
                go.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
                go.AddComponent<SpriteRenderer>();
                return go;
            };
            fridge = door.AddComponent<SCR_ContainDoor>();
            fridge.OpenGraphic = part("door inside", -1);
            fridge.CloseGraphic = part("door front", 1);
            fridge.EnableWhenOpen = new GameObject("shelf light");
            fridge.EnableWhenClosed = new GameObject("closed handle");
            milk = new GameObject("milk");
            milk.transform.position = new Vector3(1, 0, 0);
            milk.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
            milk.AddComponent<Rigidbody2D>().gravityScale = 0;
            milk.AddComponent<SCR_InGameObject>();
        });
        Host.StepSeconds(0.5f);
        // The door starts open: the inside graphic is shown and the milk is visible.
        Assert.True(fridge.OpenGraphic.activeInHierarchy);
        Assert.False(fridge.CloseGraphic.activeInHierarchy);
        Assert.True(milk.activeInHierarchy);

        // The tap at x -1 lands on the inside graphic, which closes the door.
        Tap(new Vector2(-1, 0));
        Host.StepSeconds(1.1f);
        Assert.True(fridge.CloseGraphic.activeInHierarchy);
        Assert.False(fridge.OpenGraphic.activeInHierarchy);
        Assert.False(fridge.EnableWhenOpen.activeInHierarchy);
        Assert.True(fridge.EnableWhenClosed.activeInHierarchy);
        Assert.False(milk.activeInHierarchy);

        // The tap at x 1 lands on the front graphic, which opens the door again.
        Tap(new Vector2(1, 0));
        Host.StepSeconds(1.1f);
        Assert.True(fridge.OpenGraphic.activeInHierarchy);
        Assert.True(fridge.EnableWhenOpen.activeInHierarchy);
        Assert.True(milk.activeInHierarchy);
        // The milk has no gravity, so it must reappear at its original x of 1 rather than drift.
        Assert.Equal(1f, milk.transform.position.x, 0.01f);
        Assert.Empty(Host.Errors);
    }
}
