/*
 * Base for trigger areas. Awake makes the collider a trigger, the body kinematic, and turns off
 * mouse interaction. Physics overlap events reach the subclass's OverlapStart and OverlapEnd only
 * for objects that pass the name filters. Starts also require a non-kinematic body, but ends do
 * not, so an object made kinematic after entering still gets its end.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SCR_InGameObject))]
public abstract class PhysicsArea :
    MonoBehaviour,
    IOnPhysicsOverlapEnd,
    IOnPhysicsOverlapStart
{
    public string NameContainsFilter = string.Empty;
    public string NameExcludeFilter = string.Empty;

    public virtual void Awake()
    {
        this.GetComponent<Collider2D>().isTrigger = true;
        this.GetComponent<Rigidbody2D>().isKinematic = true;
        this.GetComponent<SCR_InGameObject>().IsMouseInteract = false;
    }

    public bool AllowObjectOfName(SCR_InGameObject obj)
    {
        // An empty filter skips that check. Example: with contains "Box" and exclude "Big",
        // "SmallBox" passes and "BigBox" fails.
        return (NameContainsFilter == string.Empty || obj.name.Contains(NameContainsFilter)) &&
            (NameExcludeFilter == string.Empty || !obj.name.Contains(NameExcludeFilter));
    }

    public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
    {
        if (!overlapObject.GetComponent<Rigidbody2D>().isKinematic)
        {
            if (AllowObjectOfName(overlapObject))
            {
                OverlapStart(overlapObject);
            }
        }
    }

    public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject)
    {
        if (AllowObjectOfName(overlapObject))
        {
            OverlapEnd(overlapObject);
        }
    }

    protected abstract void OverlapStart(SCR_InGameObject overlapObject);
    protected abstract void OverlapEnd(SCR_InGameObject overlapObject);
}
