/*
 * Action event that shows or hides a target object. When no target is assigned, Awake makes the
 * component's own object the target.
 */
using UnityEngine;

public class ACTION_SetActive : ActionEvent
{
    public GameObject Target;
    public bool Active = true;

    public new void Awake()
    {
        if (Target == null)
            Target = gameObject;
    }

    public override void OnEvent()
    {
        Target.SetActive(Active);
    }
}
