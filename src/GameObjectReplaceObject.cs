/*
 * Lets a pan gesture drag this object onto objectToReplace, whose collider is switched on only
 * while a drag is in progress. On release the two colliders' bounds are compared. An overlap marks
 * the object as snapped and sets the target's renderer from shouldHideSnappedObject. No overlap
 * sends the object back to originalPostion from ResetObject and shows it in place of the target,
 * which is also what Reset does.
 */
using TouchScript.Gestures;
using UnityEngine;

public class GameObjectReplaceObject : ResetObject
{
    public GameObject objectToReplace;
    public bool objectIsSnapped;
    public bool shouldHideSnappedObject = true;

    protected virtual void Start ()
    {
        print (" POSITION NOW IS " + originalPostion);
        // Keeps the target collider off until a drag starts, so it is enabled only during a drag.
        objectToReplace.GetComponent<Collider>().enabled = false;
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
        objectToReplace.GetComponent<Collider>().enabled = true;
    }

    protected virtual void ObjectReleased()
    {
        // Bounds are read before the next line disables the target collider, because a disabled
        // collider reports empty bounds and would never intersect.
        bool overLap = GetComponent<Collider>().bounds.Intersects(objectToReplace.GetComponent<Collider>().bounds);
        objectToReplace.GetComponent<Collider>().enabled = false;
        if (!overLap){
            ReturnToHome();
        }
        else{
            objectIsSnapped = true;
            objectToReplace.GetComponent<Renderer>().enabled = shouldHideSnappedObject;
        }
    }

    /// <summary>
    /// A toHome value of true shows this object and hides the target; false does the reverse.
    /// </summary>
    public void SwapObjects(bool toHome)
    {
        if (toHome){
            objectToReplace.GetComponent<Renderer>().enabled = false;
            transform.GetComponent<Renderer>().enabled = true;
        }
        else{
            objectToReplace.GetComponent<Renderer>().enabled = true;
            transform.GetComponent<Renderer>().enabled = false;
        }
    }

    public virtual void ReturnToHome()
    {
        transform.position = originalPostion;
        objectIsSnapped = false;
        SwapObjects(true);
    }

    public override void Reset()
    {
        if (objectToReplace != null)
        {
            ReturnToHome();
            SwapObjects(true);
        }
    }
}
