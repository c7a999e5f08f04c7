/*
 * Builds a book by creating one page prefab per entry in Data.PagesData and routes input to the
 * page being turned. Pages stay in creation order, and each frame Update hides the meshes of pages
 * covered by a neighbour. Drag start picks the page on the boundary between flipped and unflipped
 * pages, choosing by screen half, and drag end hands the release to that same page. Reset returns
 * every page to its start state and then, after the transition duration, moves the first or last
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
[RequireComponent(typeof(BoxCollider2D))]
public class SCR_BookManager : MonoBehaviour, IOnDown, IOnDragEnd, IOnDragStart
{
    protected List<SCR_BookPage> Pages = new List<SCR_BookPage>();

    private const string Prefab_Page = "Prefab_BookPage";
    public ACTION_OpenBook Data;
    public Camera Camera;
    public Anim Transition;
    private SCR_BookPage currentDragging;

    /// <summary>
    /// Scratch buffer for the point query; only the first four colliders under the point are
    /// examined.
    /// </summary>
    private Collider2D[] clickOverlap = new Collider2D[4];

    public void Start()
    {
        int index = 0;
        foreach (var data in Data.PagesData)
        {
            CreatePage(index, data);
            index += 1;
        }

        Reset();
    }

    private void Update()
    {
        float closedCheckThreshold = 0.05f;
        for (int i = 0; i < Pages.Count; i++)
        {
            var page = Pages[i];
            var previousPage = i - 1 >= 0 ? Pages[i - 1] : null;
            var nextPage = i + 1 < Pages.Count ? Pages[i + 1] : null;

            bool visible = true;

            // A flipped page is hidden when the next page is above 0.95 open; an unflipped page is
            // hidden when the previous page is below 0.2 open, so a previous value of 0.1 hides it
            // and 0.3 shows it.
            if (page.IsFlipped && nextPage != null && nextPage.VisualOpenAmount > 1f - closedCheckThreshold)
            {
                visible = false;
            }
            else if(!page.IsFlipped && previousPage != null && previousPage.VisualOpenAmount < closedCheckThreshold * 4f)
            {
                visible = false;
            }

            var renderer = page.GetComponentInChildren<MeshRenderer>();
            // The renderer is assigned only when its state actually changes.
            if(renderer.enabled != visible)
            {
                renderer.enabled = visible;
            }
        }
    }

    private void CreatePage(int index, BookPageData data)
    {
        var message = Resources.Load(Prefab_Page);
        var instance = Instantiate(message, this.transform.position, this.transform.rotation) as GameObject;
        instance.transform.parent = transform;
        // Shifts the page right by half its collider width from the manager's position.
        instance.transform.SetPositionX(instance.transform.position.x + instance.GetComponent<Collider2D>().bounds.size.x / 2);
        instance.name += " " + index;
        var mesh = instance.GetComponentInChildren<MeshRenderer>();
        mesh.material.SetTexture("_FrontTex", data.Front);
        mesh.material.SetTexture("_BackTex", data.Back);
        // Later pages get higher sorting orders, so page 2 draws above pages 0 and 1.
        mesh.sortingOrder += index;

        // Pages are appended in creation order, so each list index equals its data index.
        Pages.Add(instance.GetComponentInChildren<SCR_BookPage>());
    }

    private bool IsOverBook(Vector2 screen)
    {
        // Clears the buffer so colliders left over from an earlier query are not counted, because
        // the hit count returned by OverlapPointNonAlloc is not used.
        for (int i = 0; i < clickOverlap.Length; i++)
        {
            clickOverlap[i] = null;
        }

        var m = Camera.ScreenPointToRay(new Vector3(screen.x, screen.y, 1));
        // Intersects the ray with the plane z = 0 using t = -origin.z / direction.z; for example,
        // an origin z of -10 and a direction z of 1 give t = 10.
        var z = -m.origin.z / m.direction.z;
        var point = m.GetPoint(z);
        Physics2D.OverlapPointNonAlloc(point, clickOverlap);

        bool result = false;
        foreach (var c in clickOverlap)
        {
            if (c != null && c.GetComponent<SCR_BookPage>() != null)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Pressing anywhere that is not over a page hides the book.
    /// </summary>
    public void OnDown()
    {
        bool isOverBook = IsOverBook(InputManager.Instance.InputPosition);
        if (!isOverBook)
        {
            SetVisible(false);
        }
    }

    public void OnDragStart()
    {
        SCR_BookPage previous = null;
        SCR_BookPage next = null;
        // Next becomes the first unflipped page and previous the page just before it, which is
        // null when next is page 0.
        for (int i = 0; i < Pages.Count; i++)
        {
            if (!Pages[i].IsFlipped)
            {
                next = Pages[i];
                if (i - 1 >= 0)
                {
                    previous = Pages[i - 1];
                }

                break;
            }
        }

        // When every page is flipped, previous becomes the last page and next stays null.
        if (Pages.Count > 0 && previous == null && next == null)
        {
            previous = Pages[Pages.Count - 1];
        }

        // The left screen half drags previous and the right half drags next; a null choice starts
        // no drag.
        if (InputManager.Instance.InputPosition.x < Screen.width / 2)
        {
            StartCurrentDragging(previous);
        }
        else
        {
            StartCurrentDragging(next);
        }
    }

    private void StartCurrentDragging(SCR_BookPage page)
    {
        if (page != null)
        {
            currentDragging = page;
            page.OnDragStart();
        }
    }

    public void Reset()
    {
        Pages.ForEach(a => a.Reset());

        // The coroutine is started only while active, since an inactive object cannot run one.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(OpenPageEnumerator());
        }
    }

    private IEnumerator OpenPageEnumerator()
    {
        // After the transition, the first page's target is set to 1 when opening from the left,
        // otherwise the last page's target is set to 0, and that page's turn trigger is fired
        // directly.
        yield return new WaitForSeconds(Transition.Duration);
        if (Pages.Count > 0)
        {
            if (Data.OpenFromLeft)
            {
                Pages[0].OpenAmount = 1;
                Pages[0].OnPageTurn.ExternalActivate();
            }
            else
            {
                Pages[Pages.Count - 1].OpenAmount = 0;
                Pages[Pages.Count - 1].OnPageTurn.ExternalActivate();
            }
        }
    }

    public void OnDragEnd(List<GameObject> overlap)
    {
        // A drag that chose no page at start is ignored on release.
        if (currentDragging != null)
        {
            currentDragging.OnDragEnd(overlap);
            currentDragging = null;
        }
    }

    public void SetVisible(bool visible)
    {
        if (visible)
        {
            // The parent is activated before Reset so activeInHierarchy is true and the opening
            // coroutine can start.
            transform.parent.gameObject.SetActive(true);
            Reset();
            Transition.Play(true);
        }
        else
        {
            // Hiding only calls Transition.Play(false) and leaves the parent active here.
            Transition.Play(false);
        }
    }
}
