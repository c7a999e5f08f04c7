/*
 * Opens a book view when the event fires. It points the camera at the main camera target, creates
 * the book prefab if needed, gives it this component's page data and shows it. Pages are loaded
 * just before the prefab is created. When LateUpdate finds the instance deactivated, it destroys
 * the instance and unloads the pages, so the next event builds a fresh book.
 */
using UnityEngine;
using GlobalsExtensions;

public class ACTION_OpenBook : PrefabData, IAction, IActionTrigger
{
    public BookPageData[] PagesData;
    bool isActive = false;
    public bool OpenFromLeft = true;

    protected SCR_BookManager BookManager
    {
        get
        {
            // Looked up on every access and includes inactive children, so it still finds the
            // manager while the book is hidden. It needs Instance to be set.
            return Instance.GetComponentInChildrenIncludeInactive<SCR_BookManager>();
        }
    }

    public override bool IsInstantiatePrefab()
    {
        return false;
    }

    public override string GetPrefabName()
    {
        return "Prefab_Book";
    }

    public override void Awake()
    {
        foreach (var a in PagesData)
        {
            a.Initialize();
        }
    }

    public void LateUpdate()
    {
        // Hiding the book is what frees it. Any deactivated instance is destroyed at the end of
        // the frame, along with its page data.
        if (Instance != null && Instance.activeSelf == false)
        {
            DestroyImmediate(Instance);
            Instance = null;

            foreach (var a in PagesData)
            {
                a.Unload();
            }
        }
    }

    private void InstantiateSelf()
    {
        if (Instance == null)
        {
            foreach (var a in PagesData)
            {
                a.Load();
            }

            Instance = PrefabData.InstantiatePrefab(this.GetPrefabName(), this.transform);
            BookManager.Data = this;

            // Detached and reset to the world origin with unit scale, so the book's placement does
            // not depend on this object's transform.
            Instance.transform.parent = null;
            Instance.transform.position = Vector3.zero;
            Instance.transform.rotation = Quaternion.identity;
            Instance.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void OnEvent()
    {
        FindObjectOfType<CameraManager>().SetTarget(FindObjectOfType<SetupData>().CameraTargetMain);
        InstantiateSelf();
        BookManager.SetVisible(true);
    }
}
