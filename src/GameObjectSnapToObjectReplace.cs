/*
 * Gives drag-to-snap behaviour driven by a pan gesture. On release, if this object's collider
 * bounds intersect those of objectToSnapTo, the sprites and colliders under each parentsToDisable
 * entry are turned off and parentToEnable is shown. Otherwise the object returns to the position
 * recorded in Start. The target's collider is on only during a drag, and isObjectSnapped reflects
 * the last release.
 */
using TouchScript.Gestures;
using UnityEngine;

public class GameObjectSnapToObjectReplace: MonoBehaviour
{

	public GameObject objectToSnapTo;
	public GameObject parentToEnable;
	public GameObject[] parentsToDisable;
	public bool shouldKeepOnScreen;
	public bool isObjectSnapped;

	/// <summary>
	/// World position captured in Start and restored by ReturnToHome, so Start must run before any
	/// release.
	/// </summary>
	protected Vector3 originalPosition;

	//  Use this for initialization
	protected virtual void Start () {
		originalPosition = transform.position;
		objectToSnapTo.GetComponent<Collider>().enabled = false;
		// parentToEnable starts hidden and non-interactive until a successful snap.
		ShowGameObjects(false);
		// With shouldKeepOnScreen, the target and its child sprites stay visible. The collider
		// disabled above is switched back on as well, because GetComponentsInChildren includes the
		// root object itself.
		if (shouldKeepOnScreen){
		if (objectToSnapTo.GetComponent<Renderer>() != null)
		{
			objectToSnapTo.GetComponent<Renderer>().enabled = true;
		}
			EnableSpriteRendererAndCollider(objectToSnapTo, true);
		}
	}

    protected virtual void OnEnable()
    {
        GetComponent<PanGesture>().PanStarted += startHandler;
        GetComponent<PanGesture>().PanCompleted += releasedHandler;
    }

    protected virtual void OnDisable()
    {
        GetComponent<PanGesture>().PanStarted -= startHandler;
        GetComponent<PanGesture>().PanCompleted -= releasedHandler;
    }

    protected virtual void startHandler(object sender, System.EventArgs e)
    {
        BeginMove();
    }

    protected virtual void releasedHandler(object sender, System.EventArgs e)
    {
        ObjectReleased();
    }

    public virtual void BeginMove()
    {
        objectToSnapTo.GetComponent<Collider>().enabled = true;
        isObjectSnapped = false;
        objectToSnapTo.GetComponent<Collider>().enabled = true;
    }

    public virtual void ObjectReleased()
    {
        isObjectSnapped = false;
        // Bounds are read while the target collider is still enabled, and the next line turns it
        // off again.
        bool overLap = GetComponent<Collider>().bounds.Intersects(objectToSnapTo.GetComponent<Collider>().bounds);
        objectToSnapTo.GetComponent<Collider>().enabled = false;
        // The overLap test in the loop condition means nothing is hidden when there is no overlap.
        for (int i = 0; overLap && i < parentsToDisable.Length; i++)
        {
            
            EnableSpriteRendererAndCollider(parentsToDisable[i], false);
        }
        if (overLap)
        {
            ShowGameObjects(true);
            isObjectSnapped = true;
        }
        else
        {
            ReturnToHome();
        }

    }
    public virtual void ReturnToHome()
    {
        transform.position = originalPosition;
        isObjectSnapped = false;
    }

    public void ShowGameObjects(bool flag)
    {
        if (parentToEnable.GetComponent<Renderer>() != null)
        {
            parentToEnable.GetComponent<Renderer>().enabled = flag;
        }
        if (parentToEnable.GetComponent<Collider>() != null)
        {
            parentToEnable.GetComponent<Collider>().enabled = flag;
        }
        EnableSpriteRendererAndCollider(parentToEnable, flag);
    }

    /// <summary>
    /// Toggles every SpriteRenderer and Collider on parent and its active descendants, parent
    /// included.
    /// </summary>
    private void EnableSpriteRendererAndCollider (GameObject parent, bool flag)
    {
        var spriteChildren = parent.GetComponentsInChildren<SpriteRenderer>();
        foreach (var sprite in spriteChildren)
        {
            sprite.enabled = flag;
        }
        var coliderChildren = parent.GetComponentsInChildren<Collider>();
        foreach (var collider in coliderChildren)
        {
            collider.enabled = flag;
        }
    }
}
