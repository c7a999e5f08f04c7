/*
 * Base class for screen-input probes. Each instance follows one or more user inputs with its own
 * rigidbody and collider, and Unity's 2D trigger callbacks decide which colliders it acts on. On
 * entry, solid colliders raise this layer's blocker level. After a fixed-step wait, a collider is
 * accepted only if its sorting value reaches the level blocked by the layer in front
 * (ForwardLayer). Accepted colliders get a DestroyCallback wired to OnFinish and are passed to the
 * subclass's TriggerEnter. Exits lower the blocker level and reach TriggerExit, and the object
 * destroys itself once any of its raw inputs is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public abstract class InputObject : MonoBehaviour
{
	public InputObject ForwardLayer;
	public Camera Viewer;
	public UserInput[] RawInput;
	/// <summary>
	/// Highest sorting value among solid colliders currently inside this trigger, or 0 when there
	/// are none.
	/// </summary>
	int blockerSorting;
	bool cancelRestOfBlockerEvents;
	public int ForwardBlockerSorting
	{
		// If the layer in front reports a value carrying the MaskingIsSolid bit, this returns
		// int.MaxValue, so a collider passes the check in OnTriggerEnter2D only if its sorting
		// equals int.MaxValue; otherwise this layer's own blocker level is used.
		get { return (ForwardLayer != null && (ForwardLayer.ForwardBlockerSorting & Framework.MaskingIsSolid) > 0) ? int.MaxValue : blockerSorting; }
	}
	
	public abstract void Initialize();
	public abstract IEnumerator TriggerEnter(Collider2D other, int objectSortingMain);
	public abstract void TriggerExit(Collider2D other);
	public abstract void OnFinish();

	List<InputObjectData> overlap = new List<InputObjectData>();
	Dictionary<Collider2D, int> blocker = new Dictionary<Collider2D, int>();

	public void Awake()
	{
		this.gameObject.name = "INTERNAL_INPUT";
	}

	public virtual void LateUpdate()
	{
		// A destroyed UserInput compares equal to null under Unity's object equality, and
		// UserInputMobile destroys itself when its touch ends or is cancelled.
		if (System.Array.Exists(RawInput, a => a == null))
		{
			Destroy(this.gameObject); // One of the inputs expired, so destroy this.
		}
	}

	protected bool IsValid()
	{
		foreach (UserInput input in RawInput)
		{
			// A single ended or cancelled input makes the whole object invalid.
			if (input.phase == TouchPhase.Ended || input.phase == TouchPhase.Canceled)
			{
				return false;
			}
		}
		return true;
	}

	protected List<InputObject> GetOtherInputObjects()
	{
		return _NewInputManager.Instance.GetInputObjects().FindAll(a => a.Viewer == this.Viewer && a != this);
	}

	public IEnumerator OnTriggerEnter2D(Collider2D other)
	{
		int objectSorting = other.Sorting();
		// Only solid colliders are recorded as blockers, keyed by collider so that the exit
		// handler can remove them.
		if ((objectSorting & Framework.MaskingIsSolid) > 0)
		{
			blocker.Add(other, objectSorting);
			blockerSorting = Mathf.Max(blockerSorting, objectSorting);
		}

		// The wait lets blockers entering during the same physics step, on this and other layers,
		// be counted before the forward level is read.
		yield return Framework.WaitForFixedUpdateSkipOnce();

		int forward = ForwardBlockerSorting;
		if (objectSorting >= forward)
		{
			// The callback ties this object's OnFinish to the entered object's DestroyCallback
			// component.
			DestroyCallback callback = other.gameObject.AddComponent<DestroyCallback>();
			callback.Callback = this.OnFinish;
			overlap.Add(new InputObjectData(other, callback, objectSorting));
            // The coroutine does not finish until the subclass's TriggerEnter does.
            yield return StartCoroutine(TriggerEnter(other, objectSorting));            
		}
	}

	public IEnumerator OnTriggerExit2D(Collider2D other)
	{
		yield return Framework.WaitForFixedUpdateSkipOnce();

		blocker.Remove(other);

		// The level is rebuilt from the remaining blockers rather than decremented, so removing
		// the highest blocker exposes the next highest, and an empty set gives 0.
		blockerSorting = 0;
		foreach (int i in blocker.Values)
		{
			blockerSorting = Mathf.Max(blockerSorting, i);
		}

        // TriggerExit is called only for colliders that passed the sorting check on entry.
        if (overlap.Find(a => a.Collider2D == other) != null)
            TriggerExit(other);
	}
    
    public void OnDestroy()
    {
        for (int i = 0; i < overlap.Count; i++)
        {
            if (overlap[i].Callback != null && !overlap[i].Callback.IsDestroying) // (Messy) fix for if only one game object is destroyed in this object
                DestroyImmediate(overlap[i].Callback);
        }
    }
}

/// <summary>
/// Records one accepted collider, the callback attached to it and its sorting value at entry.
/// </summary>
public class InputObjectData
{
    public Collider2D Collider2D;
    public DestroyCallback Callback;
    public int ObjectSorting;

    public InputObjectData(Collider2D collider2D, DestroyCallback callback, int objectSorting)
    {
        this.Collider2D = collider2D;
        this.Callback = callback;
        this.ObjectSorting = objectSorting;
    }
}
