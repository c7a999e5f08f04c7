/*
 * On each event, adds a new ANIM_RigidbodyToTarget to this object. It sets that component up with
 * the target found by name through GameObject.Find and starts it, so each event adds another
 * component.
 */
using UnityEngine;

public class CUSTOM_RigidbodyToNamedTarget : ActionEvent
{
    public GameObject Animate; //either "this.gameobject" or the Panel
    public string TargetLocation; //TargetLocation's weight should NOT be 0
    public float Duration = 1;
    public float GravityScale = 1;

    public override void OnEvent()
    {
        var obj = gameObject.AddComponent<ANIM_RigidbodyToTarget>();
        obj.TargetLocation = GameObject.Find(TargetLocation);
        obj.Animate = Animate;
        obj.Duration = Duration;
        obj.GravityScale = GravityScale;
        obj.OnEvent();
    }
}
