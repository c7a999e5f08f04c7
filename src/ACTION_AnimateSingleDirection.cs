/*
 * On each event, plays Animate in the direction Forwards selects.
 */
using UnityEngine;
public class ACTION_AnimateSingleDirection : ActionEvent
{
    public Anim Animate;
    public bool Forwards = true;

    public override void OnEvent()
    {
        Animate.Play(Forwards);
    }
}
