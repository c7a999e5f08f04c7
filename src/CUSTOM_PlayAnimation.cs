/*
 * Each event sets the Animator trigger parameter named by clipName.
 */
using UnityEngine;

public class CUSTOM_PlayAnimation : ActionEvent
{
    public Animator anim;
    public string clipName;

    public override void OnEvent()
    {
        anim.SetTrigger(clipName);
    }
}
