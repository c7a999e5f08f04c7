/*
 * Action event that restarts the assigned overlap-duration trigger by calling its Reset.
 */
using UnityEngine;

public class ACTION_ResetOnOverlapPhysicsDuration : ActionEvent 
{
    public TRIGGER_OnOverlapPhysicsDuration Target;

    public override void OnEvent()
    {
        Target.Reset();
    }
}
