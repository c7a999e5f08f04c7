/*
 * Action event that adds or removes a keep-upright behaviour on a target object. When enabled, it
 * reuses an existing component or adds a new one, then sets its target angle. When disabled, it
 * destroys any existing component and otherwise does nothing.
 */
using UnityEngine;

public class ACTION_SetupKeepUpright : ActionEvent 
{
    public GameObject Target;
    public float TargetAngle = 0f;
    public bool Enabled = true;

    public override void OnEvent()
    {
        SCR_KeepUpright keepUpright = Target.GetComponent<SCR_KeepUpright>();
        if (Enabled)
        {
            if (keepUpright == null)
            {
                keepUpright = Target.AddComponent<SCR_KeepUpright>();
            }
            keepUpright.TargetAngle = TargetAngle;
        }
        else
        {
            if (keepUpright != null)
            {
                Destroy(keepUpright);
            }
        }
    }
}
