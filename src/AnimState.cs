// Names for Anim.State used by fade animations. OneToZero is the closed side: the state an
// InterruptibleToggleAnim is in when it finishes playing backwards (fading from 1 to 0).
public static class AnimState
{
    public const AnimationState OneToZero = AnimationState.Closed;
}
