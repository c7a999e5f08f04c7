/*
 * Tests the storybook opened from a room. Room builds setup data whose main camera area is a 16×12
 * room at x 30, gives the input camera a CameraManager, and adds an ACTION_OpenBook whose pages
 * load their textures from Resources by page number. Its direct-event trigger is stored in open,
 * and the test fires it. The test then moves the pointer in the book camera's coordinates and
 * reads each page's y rotation and how far its mesh bends out of its plane. The book and open
 * fields are set by Room and read by the test and the helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The open action shows Prefab_Book with a page a BookPageData; a drag turns and bends a page, which snaps open or shut;
// a tap beside the pages closes the book.
public class BookTests : WorldTest
{
    private ACTION_OpenBook book;
    private TRIGGER_OnDirectEvent open;

    private void Room(int pages)
    {
        Host.SetScreen(1024, 768, 132);
        Host.Build(() =>
        {
            SetupData data = new GameObject("Setup").AddComponent<SetupData>();
            GameObject area = new GameObject("Room");
            area.transform.position = new Vector3(30f, 0f, 0f);
            area.transform.localScale = new Vector3(16f, 12f, 1f);
            area.AddComponent<BoxCollider2D>();
            data.CameraTargetMain = area.AddComponent<SCR_CameraTargetArea>();
            InputCamera().gameObject.AddComponent<CameraManager>().Data = data;
            GameObject shelf = new GameObject("Storybook");
            open = shelf.AddComponent<TRIGGER_OnDirectEvent>();
            book = shelf.AddComponent<ACTION_OpenBook>();
            // Range(1, pages) numbers pages from 1, so three pages load "Page 1 Front" through
            // "Page 3 Back".
            book.PagesData = Enumerable.Range(1, pages).Select(i => new BookPageData
            {
                Front = Resources.Load<Texture2D>("Page " + i + " Front"),
                Back = Resources.Load<Texture2D>("Page " + i + " Back")
            }).ToArray();
        });
        Host.Step();
    }

    private SCR_BookPage[] Pages
    {
        // book.Instance is only read after the book is opened.
        get { return book.Instance.GetComponentsInChildren<SCR_BookPage>(); }
    }

    private static float Turned(SCR_BookPage page)
    {
        float y = page.transform.eulerAngles.y;
        // y is reported in 0..360; angles past 270 become negative, so 355 reads -5 while a turned
        // page still reads 180.
        return y > 270f ? y - 360f : y;
    }

    // How far the page's mesh leaves its plane.
    private static float Bend(SCR_BookPage page)
    {
        Vector3[] vertices = page.GetComponentInChildren<MeshFilter>().sharedMesh.vertices;
        // The plane runs through vertex 0, vertex 16 (the end of the first row of the 17×17 grid)
        // and the last vertex. The result is the largest distance of any vertex from it, so a flat
        // page gives 0.
        Vector3 normal = Vector3.Cross(vertices[16] - vertices[0], vertices[vertices.Length - 1] - vertices[0]).normalized;
        return vertices.Max(v => Mathf.Abs(Vector3.Dot(v - vertices[0], normal)));
    }

    // The main camera has gone to the room: the finger moves over the book's own camera.
    private void Move(Vector2 from, Vector2 to, int steps, bool release = true)
    {
        Camera camera = book.Instance.GetComponentInChildren<Camera>();
        for (int i = 0; i <= steps; i++)
        {
            // Runs i from 0 to steps inclusive, so both ends are visited; steps of 0 gives one
            // press at from, guarding the division.
            Host.SetMouse(camera.WorldToScreenPoint(Vector2.Lerp(from, to, steps == 0 ? 0f : (float)i / steps)), true);
            Host.Step();
        }
        if (release)
        {
            Host.SetMouse(camera.WorldToScreenPoint(to), false);
            Host.Step();
        }
    }

    [Fact]
    public void TheBookOpensAtItsFirstPageADragTurnsAndBendsTheNextAndATapBesideThePagesClosesIt()
    {
        Room(3);
        open.ExternalActivate();
        Host.Step();
        Assert.NotNull(book.Instance);
        SCR_BookPage[] pages = Pages;
        Assert.Equal(3, pages.Length);
        Assert.All(pages, a => Assert.Equal(0f, Turned(a), 1));
        // Each page mesh is a 17×17 grid, 289 vertices.
        Assert.Equal(17 * 17, pages[0].GetComponentInChildren<MeshFilter>().sharedMesh.vertices.Length);

        // The cover turns by itself once the book is shown.
        Host.StepSeconds(7f);
        Assert.True(pages[0].IsFlipped);
        Assert.Equal(180f, Turned(pages[0]), 1);
        Assert.Equal(0f, Turned(pages[1]), 1);

        // The pointer stays down so the page is checked mid-turn, part-way over and bent.
        Move(new Vector2(3.5f, 0f), new Vector2(-3.5f, 0f), 20, release: false);
        Host.StepSeconds(0.3f);
        Assert.InRange(Turned(pages[1]), 5f, 175f);
        Assert.InRange(Bend(pages[1]), 0.05f, 10f);
        // A zero-step move presses and releases at the drag's end, letting go of the page.
        Move(new Vector2(-3.5f, 0f), new Vector2(-3.5f, 0f), 0);
        Host.StepSeconds(7f);
        Assert.True(pages[1].IsFlipped);
        Assert.Equal(180f, Turned(pages[1]), 1);
        Assert.Equal(0f, Bend(pages[1]), 2);

        // A short drag lets the last page fall back.
        Move(new Vector2(3.5f, 0f), new Vector2(2f, 0f), 5, release: false);
        Host.StepSeconds(0.3f);
        Assert.InRange(Turned(pages[2]), 2f, 90f);
        Move(new Vector2(2f, 0f), new Vector2(2f, 0f), 0);
        Host.StepSeconds(20f);
        Assert.Equal(0f, Turned(pages[2]), 1);

        Move(new Vector2(0f, 4.5f), new Vector2(0f, 4.5f), 0);
        Assert.NotNull(book.Instance);
        Host.StepSeconds(1f);
        // The tap beside the pages closes the book within a second rather than on the same step.
        Assert.Null(book.Instance);
        Assert.Empty(Host.Errors);
    }
}
