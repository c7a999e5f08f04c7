/*
 * Fires the named Animator trigger on each event, on the assigned Animator or else on one attached
 * to this object; with neither, nothing happens.
 */
using UnityEngine;

public class ACTION_SetMecanimTrigger : ActionEvent {
    public Animator target;
	public string MecanimTrigger = "GoMove";

	public override void OnEvent()
	{
        if (target != null)
        {
            target.SetTrigger(MecanimTrigger);
        }
        else
        {
            Animator mecanim = GetComponent<Animator>();
            if (mecanim)
                mecanim.SetTrigger(MecanimTrigger);
        }
    }
}
