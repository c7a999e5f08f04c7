/*
 * Checks the freehand drawing components in a built test world. Each test sets up scene objects
 * inside Host.Build, steps frames, moves the pointer, and then reads the resulting VectorLine: its
 * mesh, segment colours, widths and points. Button, Drawing and VisibleSegments build or read the
 * pieces the DrawLineWithMouse tests share. The later tests cover a paint brush that must be
 * dipped in a bucket before it draws, chalk pieces that step out when tapped, and a GL sketch
 * whose private stroke array is read through reflection. Every test ends by asserting that
 * Host.Errors stayed empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

// With drawing on, a finger moving inside the frame draws a line in the chosen colour; clear removes it.
public class DrawingTests : WorldTest
{
    /// <summary>
    /// The returned trigger is what the test fires with ExternalActivate. The set callback
    /// configures the action component added beside it, for example pointing it at the drawing
    /// object.
    /// </summary>
    private static TRIGGER_OnDirectEvent Button<T>(string name, System.Action<T> set) where T : Component
    {
        GameObject button = new GameObject(name);
        TRIGGER_OnDirectEvent tap = button.AddComponent<TRIGGER_OnDirectEvent>();
        set(button.AddComponent<T>());
        return tap;
    }

    // The drawing on a paper frame 6 x 4 at the origin, seen by the main camera.
    private static DrawLineWithMouse Drawing(string bounds = "Paper")
    {
        InputCamera();
        // The frame's collider is centred on the origin, so it spans x from -3 to 3 and y from -2
        // to 2; the eraser test relies on x 3 being the right edge.
        new GameObject("Paper").AddComponent<BoxCollider2D>().size = new Vector2(6f, 4f);
        DrawLineWithMouse drawing = new GameObject("Drawing").AddComponent<DrawLineWithMouse>();
        drawing.BoundsObject = bounds;
        drawing.lineMaterials = new Material[0];
        drawing.drawSounds = new[] { Resources.Load<AudioClip>("Crayon Scribble") };
        return drawing;
    }

    // The segments drawn with some width, in a colour that shows.
    private static List<int> VisibleSegments(VectorLine line)
    {
        // Each segment owns four vertices, so segment i starts at vertex i * 4; segment 3, for
        // example, uses vertices 12 to 15. A segment counts as visible only when its first two
        // corners differ, which means it has width, and its colour has alpha above zero.
        Vector3[] quads = line.vectorObject.GetComponent<MeshFilter>().sharedMesh.vertices;
        List<int> visible = new List<int>();
        for (int i = 0; i < quads.Length / 4; i++)
        {
            if (quads[i * 4] != quads[i * 4 + 1] && line.GetColor(i).a > 0f)
            {
                visible.Add(i);
            }
        }
        return visible;
    }

    [Fact]
    public void WithDrawingOnAFingerInsideTheFrameDrawsInTheChosenCrayonAndClearRemovesTheLine()
    {
        DrawLineWithMouse drawing = null;
        TRIGGER_OnDirectEvent enable = null, crayon = null, clear = null, leave = null;
        List<string> fired = new List<string>();
        // The scene has a Pencil button that enables drawing and a red crayon element reporting to
        // the drawing through DrawingActionPanelNotify. It also has a Clear button and a Leave
        // button whose Custom_PaintHouseDestroy fires the Done trigger, which records "done".
        Host.Build(() =>
        {
            drawing = Drawing();
            enable = Button<ACTION_setDrawingEnable>("Pencil", a => a.drawingObject = drawing.gameObject);
            new GameObject("Crayon Notify").AddComponent<DrawingActionPanelNotify>().drawingObject = drawing.gameObject;
            GameObject element = new GameObject("Red Crayon");
            element.AddComponent<BoxCollider2D>();
            element.AddComponent<ActionPanelElement>().SetSpawnPrefab(new ActionPanelDataInternal { Spawn = new GameObject("red") });
            crayon = element.AddComponent<TRIGGER_OnDirectEvent>();
            element.AddComponent<ACTION_ActionPanelNotify>();
            clear = Button<Custom_clearLines>("Clear", a => a.drawingObject = drawing.gameObject);
            GameObject done = new GameObject("Done");
            TRIGGER_OnDirectEvent doneEvent = done.AddComponent<TRIGGER_OnDirectEvent>();
            done.AddComponent<ACTION_Notify>().Notify = () => fired.Add("done");
            leave = Button<Custom_PaintHouseDestroy>("Leave", a => a.directEvent = doneEvent);
        });
        Host.Step();

        // Before the pencil is switched on, a drag across the frame builds no line mesh at all.
        Drag(new Vector2(-2f, 0f), new Vector2(2f, 1f), 8);
        Assert.Null(drawing.line.vectorObject);

        enable.ExternalActivate();
        crayon.ExternalActivate();
        // The finger stays down, so the scribble sound can be checked while the stroke is still
        // being drawn; it stops one frame after the release.
        Drag(new Vector2(-2f, 0f), new Vector2(2f, 1f), 8, release: false);
        AudioSource sound = drawing.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Host.SetMouse(ScreenPoint(new Vector2(2f, 1f)), false);
        Host.Step();
        Assert.False(sound.isPlaying);

        VectorLine line = drawing.line;
        // The asserted points run from index 0 at x -2 to index 8 at x 2, which gives eight
        // segments, all visible, in red with width 2.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, VisibleSegments(line));
        Assert.Equal(new Color(1f, 0f, 0f), line.GetColor(3));
        Assert.Equal(2f, line.GetWidth(3));
        Assert.Equal(-2f, line.points3[0].x, 2);
        Assert.Equal(2f, line.points3[8].x, 2);
        // The mesh bounds follow the stroke in world units, within a tenth of a unit: min x near
        // -2 and max y between 1 and 1.1.
        Bounds drawn = line.vectorObject.GetComponent<MeshFilter>().sharedMesh.bounds;
        Assert.InRange(drawn.min.x, -2.1f, -1.9f);
        Assert.InRange(drawn.max.y, 1f, 1.1f);

        // While the drawing still exists, Leave does not fire Done, even after 3.5 seconds.
        leave.ExternalActivate();
        Host.StepSeconds(3.5f);
        Assert.Empty(fired);

        // The mesh object is kept here because clearing destroys the drawing, and with it the
        // route to its line.
        GameObject mesh = line.vectorObject;
        clear.ExternalActivate();
        Host.Step();
        // Unity's overloaded == reports destroyed objects as null, so these checks use == rather
        // than Assert.Null, which would see the managed object as still present.
        Assert.True(drawing == null);
        Assert.True(mesh == null);
        Assert.Empty(Host.Errors);
        // Once the drawing is gone, Leave does fire Done, somewhere between 2.9 and 3.1 seconds
        // after the press.
        leave.ExternalActivate();
        Host.StepSeconds(2.9f);
        Assert.Empty(fired);
        Host.StepSeconds(0.2f);
        Assert.Equal(new[] { "done" }, fired);
    }

    [Fact]
    public void TheEraserDrawsWideAndWhiteAfterAnInvisibleJumpAndLeavingTheFrameEndsTheStrokeAtItsEdge()
    {
        DrawLineWithMouse drawing = null;
        TRIGGER_OnDirectEvent eraser = null;
        Host.Build(() =>
        {
            drawing = Drawing();
            // Drawing is enabled directly here rather than through a pencil button.
            drawing.canDraw = true;
            eraser = Button<ACTION_UpdateDrawingColor>("Eraser", a => { a.drawingObject = drawing; a.newColour = "eraser"; });
        });
        Host.Step();
        Drag(new Vector2(-2f, -1f), new Vector2(0f, -1f), 4);
        eraser.ExternalActivate();
        // This stroke starts away from the first stroke's end and runs in 1-unit steps from x -2.5
        // to 4.5. It leaves the frame after x 2.5, since the frame's right edge is at 3.
        Drag(new Vector2(-2.5f, 1f), new Vector2(4.5f, 1f), 7);

        // Points 0-4 are the first stroke, 5 the second's start after the jump, 6 onwards the eraser's.
        VectorLine line = drawing.line;
        Assert.Contains(0, VisibleSegments(line));
        // Segments 4 and 5 do not appear, so the jump between strokes leaves no visible mark; the
        // eraser's visible segments are 6 to 9.
        Assert.Equal(new[] { 6, 7, 8, 9 }, VisibleSegments(line).Where(a => a >= 4));
        Assert.Equal(20f, line.GetWidth(7));
        Assert.Equal(Color.white, line.GetColor(7));
        // The finger left the paper after x 2.5: the stroke ends at its last point on the paper.
        Assert.Equal(line.points3[10], line.points3[11]);
        Assert.Equal(2.5f, line.points3[11].x, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALinePast200PointsSendsDynamicCallToItsReceiver()
    {
        DrawLineWithMouse drawing = null;
        int calls = 0;
        Host.Build(() =>
        {
            drawing = Drawing("");
            drawing.canDraw = true;
            GameObject receiver = new GameObject("Drawing Done");
            receiver.AddComponent<Trigger_DynamicallyCallable>();
            receiver.AddComponent<ACTION_Notify>().Notify = () => calls++;
            drawing.drawingFinishReceiver = receiver;
        });
        Host.Step();
        // Positions here are screen pixels, not world points. The x alternates between 500 and
        // 530, so every frame moves the finger 30 pixels and adds movement to the line.
        Vector2 at = new Vector2(500f, 400f);
        // This presses and moves for 201 frames, i from 0 to 200, without reaching the receiver;
        // one more moving frame makes exactly one call.
        for (int i = 0; i <= 200; i++)
        {
            Host.SetMouse(at + new Vector2(i % 2 * 30f, 0f), true);
            Host.Step();
        }
        Assert.Equal(0, calls);
        Host.SetMouse(at + new Vector2(30f, 0f), true);
        Host.Step();
        Assert.Equal(1, calls);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Makes a trigger box for one part of the paint bucket. The two parts have the same size, so
    /// only the tag tells them apart.
    /// </summary>
    private static GameObject Box(string name, Vector2 at, Vector3 size, string tag)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return go;
    }

    [Fact]
    public void ThePaintBrushDrawsOnlyAfterDippingThroughTheBucketAndGoesHomeWhenLetGo()
    {
        DrawLineWithMouse drawing = null;
        PaintBrushDraw brush = null;
        Renderer tip = null;
        Host.Build(() =>
        {
            drawing = Drawing();
            Box("Bucket Top", new Vector2(6f, 1f), new Vector3(2f, 0.5f, 1f), "PaintBucketTop");
            Box("Bucket Bottom", new Vector2(6f, -0.5f), new Vector3(2f, 0.5f, 1f), "PaintBucketBottom");
            GameObject go = new GameObject("Brush");
            go.transform.position = new Vector2(-5f, 0f);
            go.AddComponent<SpriteRenderer>();
            // The kinematic body and box collider let the brush meet the bucket's triggers, while
            // the pan gesture and Transformer2D let drags move it.
            go.AddComponent<BoxCollider>();
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            go.AddComponent<TouchScript.Gestures.Simple.SimplePanGesture>();
            go.AddComponent<TouchScript.Behaviors.Transformer2D>();
            GameObject paint = new GameObject("Paint");
            paint.transform.SetParent(go.transform, false);
            tip = paint.AddComponent<SpriteRenderer>();
            tip.enabled = false;
            brush = go.AddComponent<PaintBrushDraw>();
            brush.drawScript = drawing;
            brush.paintAtBrushTip = paint;
            // The brush's home is its starting place, (-5, 0); the test expects it back there
            // after each release.
            brush.origPos = go.transform.position;
            brush.origOrderInLayer = 5;
        });
        Host.Step();

        // A dry brush drags across the frame without drawing, then returns home when let go.
        Drag(new Vector2(-5f, 0f), new Vector2(0f, 0f), 10);
        Assert.Null(drawing.line.vectorObject);
        Assert.Equal(new Vector3(-5f, 0f, 0f), brush.transform.position);

        // Reaching the bucket bottom while held turns the brush to 180 degrees about z.
        Drag(new Vector2(-5f, 0f), new Vector2(6f, -0.5f), 10, release: false);
        Assert.Equal(180f, brush.transform.eulerAngles.z, 1);
        // Pulling up through the bucket top, after the bottom, shows the paint at the tip and
        // turns the brush back to 0 degrees.
        Drag(new Vector2(6f, -0.5f), new Vector2(6f, 3f), 10, release: false);
        Assert.True(tip.enabled);
        Assert.Equal(0f, brush.transform.eulerAngles.z, 1);
        Drag(new Vector2(6f, 3f), new Vector2(-2f, 0f), 10, release: false);
        Drag(new Vector2(-2f, 0f), new Vector2(2f, 1f), 8);
        // After the dip, the stroke over the frame draws visible segments. On release, drawing is
        // switched off again and the brush goes home.
        Assert.Contains(5, VisibleSegments(drawing.line));
        Assert.False(drawing.canDraw);
        Assert.Equal(new Vector3(-5f, 0f, 0f), brush.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATappedChalkStepsOutAndTheOthersGoBack()
    {
        Chalk[] chalk = new Chalk[2];
        Host.Build(() =>
        {
            InputCamera();
            for (int i = 0; i < 2; i++)
            {
                GameObject go = new GameObject("Chalk " + i);
                go.transform.position = new Vector2(i * 2f, 0f);
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<TouchScript.Gestures.TapGesture>();
                chalk[i] = go.AddComponent<Chalk>();
            }
            // Each chalk lists the other, which is how one tap sends the other piece back.
            chalk[0].otherChalk = new[] { chalk[1] };
            chalk[1].otherChalk = new[] { chalk[0] };
        });
        Host.Step();
        // Tapping chalk 0 at x 0 moves it half a unit left to -0.5. Tapping chalk 1 then moves
        // that piece to 1.5 and returns chalk 0 to 0.
        Tap(new Vector2(0f, 0f));
        Assert.Equal(-0.5f, chalk[0].transform.position.x, 3);
        Tap(new Vector2(2f, 0f));
        Assert.Equal(1.5f, chalk[1].transform.position.x, 3);
        Assert.Equal(0f, chalk[0].transform.position.x, 3);
        // Reset puts chalk 1 back at x 2 and hides its renderer.
        chalk[1].Reset();
        Assert.Equal(2f, chalk[1].transform.position.x, 3);
        Assert.False(chalk[1].GetComponent<Renderer>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheGLSketchKeepsItsStrokesInPairsClampedToItsBoundsAndCClearsThem()
    {
        drawLine_GL sketch = null;
        Host.Build(() =>
        {
            sketch = InputCamera().gameObject.AddComponent<drawLine_GL>();
            sketch.leftBound = -2f;
            sketch.rightBound = 2f;
            sketch.bottomBound = -2f;
            sketch.topBound = 2f;
        });
        Host.Step();
        Drag(new Vector2(-1f, 0f), new Vector2(4f, 1f), 4);
        // The strokes are read from the private field "lp". If that field is renamed, GetField
        // returns null and the next line throws.
        System.Reflection.FieldInfo strokes = typeof(drawLine_GL).GetField("lp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Vector3[] points = (Vector3[])strokes.GetValue(sketch);
        // The eight entries form four start/end pairs, and points[1] equals points[2], so
        // consecutive segments share an endpoint.
        Assert.Equal(8, points.Length);
        Assert.Equal(points[1], points[2]);
        // The drag ends at x 4, but the last point is clamped to the right bound of 2, while y
        // keeps its value of 1.
        Assert.Equal(2f, points[7].x);
        Assert.Equal(1f, points[7].y, 3);
        // Holding C for one frame empties the stroke array.
        Host.SetKey(KeyCode.C, true);
        Host.Step();
        Assert.Empty((Vector3[])strokes.GetValue(sketch));
        Assert.Empty(Host.Errors);
    }
}
