/*
 * Drives the TouchScript-based room interactions and checks what each one changes: sprites,
 * transforms, sounds, particles and camera state. Most tests build a small scene inside
 * Host.Build, step frames, and feed pointer input in screen pixels through this file's own Tap and
 * Drag. MainCamera, Thing and At share one convention: an orthographic camera at z -10 looks at
 * the origin, objects are placed by world coordinates, and At turns a world point into a screen
 * point through Camera.main. Because At depends on Camera.main, it follows the camera wherever it
 * has moved. CloseUp builds the magnifier and close-up area that both camera-zoom tests use.
 */
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// The older touch-gesture play — taps, pans, flicks and presses on the objects under the pointer, close-ups and tweens.
public class GestureTests : WorldTest
{
    private static Sprite NewSprite()
    {
        // A blank 100 by 100 texture at the default 100 pixels per unit gives a sprite one unit
        // wide with its pivot at the centre.
        return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
    }

    // The room's orthographic main camera, looking at the origin from z = -10.
    private static Camera MainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        // Camera.main finds the camera by this tag, and At relies on it.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera camera = go.AddComponent<Camera>();
        // The orthographic size keeps Unity's default of 5, which is the size the return-button
        // test expects after leaving a close-up.
        camera.orthographic = true;
        return camera;
    }

    private static GameObject Thing(string name, float x, float y, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    private static Vector2 At(float x, float y)
    {
        // Converts through Camera.main's current position and size, so after a zoom the same world
        // point gives a different screen point.
        return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
    }

    private static void Tap(Vector2 at)
    {
        // Presses for one frame and releases on the next at the same spot.
        Host.SetMouse(at, true);
        Host.Step();
        Host.SetMouse(at, false);
        Host.Step();
    }

    // Presses, moves to the end in even steps, one a frame, and lets go there.
    private static void Drag(Vector2 from, Vector2 to, int steps)
    {
        // This takes steps + 2 frames. With steps 3, for example, the press is followed by moves
        // at 1/3, 2/3 and the end, then the release at the end, so the last move and the release
        // share a position.
        Host.SetMouse(from, true);
        Host.Step();
        for (int i = 1; i <= steps; i++)
        {
            Host.SetMouse(Vector2.Lerp(from, to, (float)i / steps), true);
            Host.Step();
        }
        Host.SetMouse(to, false);
        Host.Step();
    }

    private static float AngleZ(GameObject go)
    {
        // Euler angles come back in the range 0 to 360; this maps them to -180 to 180, so 345
        // reads as -15 and a swing either side compares by sign.
        float z = go.transform.eulerAngles.z;
        return z > 180f ? z - 360f : z;
    }

    // A close-up area at (2, 2) that zooms the camera onto (3, 2) at size 2, beside the magnifier it resets.
    private static CameraZoom CloseUp(ActionBar bar)
    {
        // The magnifier has one tap sprite and no device sprites; it is the plus button the
        // close-up resets.
        GameObject plus = Thing("plus", -4, -3);
        plus.AddComponent<TapGesture>();
        TapMagnifiers magnifier = plus.AddComponent<TapMagnifiers>();
        magnifier.spriteRenderer = plus.AddComponent<SpriteRenderer>();
        magnifier.tapSprites = new[] { NewSprite() };
        magnifier.deviceSprites = new SwapSpritesForDevices[0];
        GameObject area = Thing("bedArea", 2, 2);
        area.AddComponent<BoxCollider2D>();
        area.AddComponent<TapGesture>();
        CameraZoom zoom = area.AddComponent<CameraZoom>();
        zoom.plusButton = magnifier;
        zoom.actionBar = bar;
        // The close-up gives a perspective target, newFOV 30, and an orthographic one, newSize 2.
        // The main camera here is orthographic, so the tests check size 2. The bar may be null.
        zoom.moveCameraTo = new Vector3(3, 2, -10);
        zoom.newFOV = 30;
        zoom.newSize = 2;
        return zoom;
    }

    [Fact]
    public void ATapSwapsTheSpriteAndADragAcrossDoesNot()
    {
        Sprite[] sprites = { NewSprite(), NewSprite() };
        SpriteRenderer renderer = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject pillow = Thing("pillow", 0, 0);
            pillow.AddComponent<BoxCollider2D>();
            pillow.AddComponent<TapGesture>();
            renderer = pillow.AddComponent<SpriteRenderer>();
            renderer.sprite = sprites[0];
            TapTextureSwapper swapper = pillow.AddComponent<TapTextureSwapper>();
            swapper.tapSprites = sprites;
            swapper.spriteRenderer = renderer;
        });
        Host.Step();

        // A tap moves the pillow on to its second sprite.
        Tap(At(0, 0));
        Assert.Same(sprites[1], renderer.sprite);

        // This press starts on the pillow but ends 3 units away, so it is not taken as a tap and
        // the sprite stays put.
        Drag(At(-0.4f, 0), At(3, 0), 3);
        Assert.Same(sprites[1], renderer.sprite);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APanTurnsTheSwingAndLettingGoRocksItBackAndForth()
    {
        GameObject sign = null;
        Host.Build(() =>
        {
            MainCamera();
            sign = Thing("sign", 0, 0);
            sign.AddComponent<BoxCollider2D>();
            sign.AddComponent<SwingObjectWithPan>();
        });
        Host.Step();

        // A quick pull to the left maps to a swing of 16 degrees.
        Host.SetMouse(At(0, 0), true);
        Host.Step();
        // Each frame pulls 1.5 units further left, reaching x -6 by the fourth frame, and the sign
        // tilts past half a degree while still held.
        for (int i = 1; i <= 4; i++)
        {
            Host.SetMouse(At(-1.5f * i, 0), true);
            Host.Step();
        }
        Assert.True(AngleZ(sign) > 0.5f);

        Host.SetMouse(At(-6, 0), false);
        Host.Step();
        // After release, the half-second checks alternate sides at 16, -14.98 and 13.96 degrees,
        // so each swing shrinks by about 1.02 degrees.
        Host.StepSeconds(0.5f);
        Assert.Equal(16f, AngleZ(sign), 1);
        Host.StepSeconds(0.5f);
        Assert.Equal(-14.98f, AngleZ(sign), 1);
        Host.StepSeconds(0.5f);
        Assert.Equal(13.96f, AngleZ(sign), 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFlickPushesTheObjectSideways()
    {
        Rigidbody2D body = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject ball = Thing("ball", 0, 0);
            ball.AddComponent<BoxCollider2D>();
            body = ball.AddComponent<Rigidbody2D>();
            // With gravity off, any velocity can come only from the flick.
            body.gravityScale = 0;
            ball.AddComponent<FlickGesture>();
            ball.AddComponent<AddHorizontalForceAfterFlick>();
        });
        Host.Step();

        // A 0.2-unit drag over four frames leaves the ball still.
        Drag(At(0, 0), At(0.2f, 0), 4);
        Host.Step(2);
        Assert.Equal(Vector2.zero, body.velocity);

        // A fast drag that goes 2 units right and half a unit up pushes the ball right only; its y
        // velocity stays exactly zero.
        Drag(At(0, 0), At(2, 0.5f), 3);
        Host.Step(2);
        Assert.True(body.velocity.x > 0);
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void AnItemOfManyPartsDroppedOutsideTheSandboxGoesBackHomeOnItsLayer()
    {
        GameObject toy = null;
        Host.Build(() =>
        {
            MainCamera();
            toy = Thing("toy", 0, 0);
            for (int i = 0; i < 5; i++)
            {
                // Five child parts make up the item, which is what this test's name means by an
                // item of many parts.
                Thing("part", 0, 0).transform.parent = toy.transform;
            }
            toy.AddComponent<Rigidbody>().useGravity = false;
            RaycastAfterReleaseCU item = toy.AddComponent<RaycastAfterReleaseCU>();
            item.cuItem = toy.AddComponent<BoxCollider>();
            // The sandbox sits at (3, 3), so a drop at (-3, 0) misses it.
            item.sandBox = Thing("sandbox", 3, 3).AddComponent<BoxCollider>();
            item.colliders = Thing("FloorTriggers", 0, -4);
            toy.AddComponent<PressGesture>();
            toy.AddComponent<ReleaseGesture>();
            toy.AddComponent<PanGesture>();
            toy.AddComponent<Transformer2D>();
        });
        Host.Step();

        // Dropped outside the sandbox, the toy returns to the origin on layer 0.
        Drag(At(0, 0), At(-3, 0), 3);
        Assert.Equal(Vector3.zero, toy.transform.position);
        Assert.Equal(0, toy.layer);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACloseUpTapZoomsTheCameraInAndTheReturnButtonTakesItBack()
    {
        Camera camera = null;
        CameraController controller = null;
        ReturnButton back = null;
        Host.Build(() =>
        {
            camera = MainCamera();
            controller = camera.gameObject.AddComponent<CameraController>();
            controller.isOrthographic = true;
            CloseUp(null);
            GameObject button = Thing("return", 4.5f, 3.5f);
            button.AddComponent<SpriteRenderer>();
            button.AddComponent<BoxCollider>();
            button.AddComponent<TapGesture>();
            back = button.AddComponent<ReturnButton>();
        });
        Host.Step();

        // The tap lands on the close-up area and starts the camera move; six seconds is enough for
        // it to finish at (3, 2, -10) with size 2.
        Tap(At(2, 2));
        Assert.True(controller.isCameraMoving);
        Host.StepSeconds(6);
        Assert.Equal(new Vector3(3, 2, -10), camera.transform.position);
        Assert.Equal(2f, camera.orthographicSize, 1);
        Assert.False(controller.isCameraMoving);

        // The close-up shows the button; a tap on it goes back to the whole room.
        back.EnableButton(true);
        // At is taken from the zoomed camera, whose view centred on (3, 2) at size 2 spans y 0 to
        // 4, so (4.5, 3.5) lies within it vertically.
        Tap(At(4.5f, 3.5f));
        Host.StepSeconds(6);
        // Back at the whole room, the camera is at its origin with size 5 and index 0, and the
        // return button's collider is off.
        Assert.True(controller.IsCameraAtOrigin());
        Assert.Equal(5f, camera.orthographicSize, 1);
        Assert.Equal(0, controller.GetCurrentIndex());
        Assert.False(back.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    // A rug dropped away from its spot leaves the other rug shown; dropped on the spot, it replaces it.
    [Fact]
    public void ARugDroppedAwayFromItsSpotReplacesNothing()
    {
        // This scene is built directly, without Host.Build, and then started with a single step.
        MainCamera();
        GameObject spot = Thing("spot", 2, 0);
        spot.AddComponent<BoxCollider>();
        SpriteRenderer other = Thing("oldRug", 2, 0).AddComponent<SpriteRenderer>();
        GameObject rug = Thing("rug", -2, 0);
        rug.AddComponent<BoxCollider>();
        rug.AddComponent<SimplePanGesture>();
        rug.AddComponent<Transformer2D>();
        GameObjectSnapToObjectReplace snap = rug.AddComponent<GameObjectSnapToObjectReplace>();
        snap.objectToSnapTo = spot;
        snap.parentToEnable = Thing("newRug", 2, 0);
        snap.parentsToDisable = new[] { other.gameObject };
        Host.Step();

        // A drag straight up, away from the spot, leaves the old rug showing.
        Drag(At(-2, 0), At(-2, 3), 4);
        Assert.True(other.enabled);
        // Dropped on the spot at (2, 0), the rug snaps and the old rug's renderer is turned off.
        Drag(At(-2, 0), At(2, 0), 4);
        Assert.True(snap.isObjectSnapped);
        Assert.False(other.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnItemDraggedFromTheCloseUpsBarOntoItsTargetSnapsThere()
    {
        ActionObjectSnapToObjectReplace item = null;
        SpriteRenderer flowers = null;
        Host.Build(() =>
        {
            MainCamera().gameObject.AddComponent<CameraController>();
            GameObject background = Thing("bar", 4, 2);
            background.AddComponent<SpriteRenderer>().sprite = NewSprite();
            GameObject slot = Thing("slot", 4, 2);
            slot.AddComponent<SpriteRenderer>().sprite = NewSprite();
            // The vase sits at z -1, in front of the flowers at the same x and y.
            GameObject vase = Thing("vase", 1, 3.2f, -1);
            vase.AddComponent<BoxCollider>();
            flowers = Thing("flowers", 1, 3.2f).AddComponent<SpriteRenderer>();
            GameObject itemObject = Thing("flowerItem", 4, 2);
            itemObject.AddComponent<SpriteRenderer>().sprite = NewSprite();
            itemObject.AddComponent<BoxCollider>();
            itemObject.AddComponent<SimplePanGesture>();
            itemObject.AddComponent<Transformer2D>();
            item = itemObject.AddComponent<ActionObjectSnapToObjectReplace>();
            item.objectInActionBar = slot;
            item.objectToSnapTo = vase;
            item.parentToEnable = flowers.gameObject;
            item.parentsToDisable = new GameObject[0];
            ActionBar bar = background.AddComponent<ActionBar>();
            bar.actionObjects = new ActionObject[] { item };
            bar.resetObjects = new ResetObject[0];
            bar.background = background;
            CloseUp(bar);
        });
        Host.Step();
        Assert.False(flowers.enabled);

        // The close-up lays the item out on the bar, from the first frame it shows: the bar's left edge, one unit down
        // from its top.
        Tap(At(2, 2));
        // This waits up to 600 frames for the item to appear, so the position is checked on the
        // first frame it shows.
        for (int i = 0; i < 600 && !item.GetComponent<Renderer>().enabled; i++)
        {
            Host.Step();
        }
        // The bar's one-unit sprite at (4, 2) spans x 3.5 to 4.5 and y 1.5 to 2.5. The item
        // therefore sits at its left edge, x 3.5, and one unit below its top, y 1.5.
        Assert.Equal(new Vector2(3.5f, 1.5f), (Vector2)item.transform.position);
        Host.StepSeconds(6);
        Assert.True(item.GetComponent<Renderer>().enabled);
        Assert.Equal(new Vector2(3.5f, 1.5f), (Vector2)item.transform.position);

        // Dropped on the vase, the item snaps and shows the flowers, and then returns to its place
        // on the bar.
        Drag(At(3.5f, 1.5f), At(1, 3.2f), 4);
        Assert.True(item.isObjectSnapped);
        Assert.True(flowers.enabled);
        Assert.Equal(new Vector2(3.5f, 1.5f), (Vector2)item.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATapOpensTheDoorAndLightsItsLamp()
    {
        DoorAction cupboard = null;
        GameObject door = null;
        SpriteRenderer lamp = null;
        Host.Build(() =>
        {
            MainCamera();
            door = Thing("door", 0, 0);
            door.AddComponent<SpriteRenderer>().sprite = NewSprite();
            lamp = Thing("lamp", 2, 2).AddComponent<SpriteRenderer>();
            lamp.enabled = false;
            GameObject handle = Thing("cupboard", 0, 0);
            handle.AddComponent<BoxCollider>();
            handle.AddComponent<TapGesture>();
            cupboard = handle.AddComponent<DoorAction>();
            cupboard.door = door;
            cupboard.doorLight = lamp.gameObject;
        });
        Host.Step();

        Tap(At(0, 0));
        Host.StepSeconds(1.2f);
        Assert.True(cupboard.isOpen);
        // A quaternion's y is sin(angle / 2) for a turn about y, so a magnitude above 0.99 means
        // the door has turned more than about 163.7 degrees.
        Assert.True(Mathf.Abs(door.transform.rotation.y) > 0.99f);
        Assert.True(lamp.enabled);
        // The handle's collider stays on after the door opens.
        Assert.True(cupboard.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ASimpleTapPlaysOneOfItsSounds()
    {
        AudioSource source = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject bell = Thing("bell", 0, 0);
            bell.AddComponent<BoxCollider2D>();
            bell.AddComponent<TapGesture>();
            source = bell.AddComponent<AudioSource>();
            bell.AddComponent<AudioSimpleTap>().sounds = new[] { Resources.Load<AudioClip>("bell") };
        });
        Host.Step();

        // The first tap starts the sound and the second tap stops it.
        Tap(At(0, 0));
        Assert.True(source.isPlaying);
        Tap(At(0, 0));
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void EachPanAcrossTheSwapperPlaysItsSoundOnce()
    {
        Host.Build(() =>
        {
            MainCamera();
            GameObject curtain = Thing("curtain", 0, 0);
            curtain.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
            curtain.AddComponent<TapGesture>();
            curtain.AddComponent<PanGesture>();
            AudioTapPanTextureSwapper swapper = curtain.AddComponent<AudioTapPanTextureSwapper>();
            swapper.spriteRenderer = curtain.AddComponent<SpriteRenderer>();
            swapper.tapSprites = new[] { NewSprite() };
            swapper.panSprites = new[] { NewSprite() };
            swapper.myClip = Resources.Load<AudioClip>("swish");
        });
        Host.Step();

        for (int pan = 0; pan < 2; pan++)
        {
            Drag(At(-1, 0), At(1.5f, 0), 5);
            // Exactly one AudioSource exists after each pan, and it carries the name Unity gives
            // the temporary object made by AudioSource.PlayClipAtPoint, so the curtain has no
            // source of its own.
            AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>();
            Assert.Single(sounds);
            Assert.Equal("One shot audio", sounds[0].name);
            Assert.True(sounds[0].isPlaying);
            // Waiting 1.1 seconds lets each pan's sound finish before the next pan checks for a
            // single source again.
            Host.StepSeconds(1.1f);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASpongeDraggedOntoTheDishStartsAndGrowsTheBubbles()
    {
        ParticleSystem bubbles = null;
        GameObject sponge = null;
        Host.Build(() =>
        {
            MainCamera();
            bubbles = Thing("bubbles", 2, 0).AddComponent<ParticleSystem>();
            GameObject dish = Thing("dish", 2, 0);
            dish.AddComponent<BoxCollider>();
            sponge = Thing("sponge", -2, 0);
            sponge.AddComponent<BoxCollider>();
            sponge.AddComponent<SimplePanGesture>();
            sponge.AddComponent<Transformer2D>();
            ActionObjectParticleSystem scrub = sponge.AddComponent<ActionObjectParticleSystem>();
            scrub.actionParticleSystem = bubbles;
            scrub.objectToInteractWith = dish;
        });
        Host.Step();

        Host.SetMouse(At(-2, 0), true);
        Host.Step();
        // In one frame the held sponge reaches the dish. The bubbles start at size 1.5 and stop on
        // release, when the sponge goes back to (-2, 0).
        Host.SetMouse(At(2, 0), true);
        Host.Step();
        Assert.True(bubbles.isPlaying);
        Assert.Equal(1.5f, bubbles.startSize);

        Host.SetMouse(At(2, 0), false);
        Host.Step();
        Assert.False(bubbles.isPlaying);
        Assert.Equal(new Vector3(-2, 0, 0), sponge.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PanningAgainAfterLettingGoPlaysTheParticlesAgain()
    {
        ParticleSystem steam = null;
        Host.Build(() =>
        {
            MainCamera();
            steam = Thing("steam", 0, 0).AddComponent<ParticleSystem>();
            GameObject iron = Thing("iron", -2, 0);
            iron.AddComponent<BoxCollider>();
            iron.AddComponent<PanGesture>();
            iron.AddComponent<GameObjectPanParticleSystem>().gameObjectParticleSystem = steam;
        });
        Host.Step();

        // After a two-step pan ends in a release, the steam is not playing.
        Drag(At(-2, 0), At(-1, 0), 2);
        Assert.False(steam.isPlaying);
        // A second pan that is pressed and moved but not yet released starts the steam again.
        Host.SetMouse(At(-2, 0), true);
        Host.Step();
        Host.SetMouse(At(-1, 0), true);
        Host.Step();
        Assert.True(steam.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnANarrowScreenTheCameraAspectWidensTheViewTheCloseUpsReturnTo()
    {
        CameraController controller = null;
        // The screen is 1024 by 768 at 132 dpi, an aspect of about 1.333.
        Host.SetScreen(1024, 768, 132);
        Host.Build(() =>
        {
            Camera camera = MainCamera();
            camera.orthographic = false;
            camera.fieldOfView = 60;
            controller = camera.gameObject.AddComponent<CameraController>();
            CameraAspect aspect = camera.gameObject.AddComponent<CameraAspect>();
            aspect.mainCamera = camera;
            aspect.cameras = new Camera[0];
            aspect.orthoCam = Thing("ortho", 0, 0).AddComponent<Camera>();
            aspect.camControl = controller;
        });
        Host.Step();

        Assert.Empty(Host.Errors);
        // The expected field of view is 60 * 1.65 / (1024 / 768), which is 74.25 degrees.
        Assert.Equal(60f * 1.65f / (1024f / 768f), controller.GetCurrentFOV(), 3);
    }
}
