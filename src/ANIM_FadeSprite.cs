/*
 * Toggle animation that fades a sprite between its starting colour and full transparency. It
 * enables the renderer when any animation starts and disables it after a fade to zero finishes.
 * Start records the colour and applies progress 0, so the sprite begins fully transparent.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ANIM_FadeSprite : InterruptibleToggleAnim
{
    private Color initalColor;

    public void Start()
    {
        initalColor = Animate.GetComponent<SpriteRenderer>().color;
        AnimationTick(0f);
    }

    public override void AnimationTick(float t)
    {
        Animate.GetComponent<SpriteRenderer>().color = Color.Lerp(initalColor, new Color(initalColor.r, initalColor.g, initalColor.b, 0), 1 - t);
    }

    protected override void OnAnimationStart()
    {
        Animate.GetComponent<SpriteRenderer>().enabled = true;
    }

    protected override void OnAnimationFinish()
    {
        if (State == AnimState.OneToZero)
        {
            Animate.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
