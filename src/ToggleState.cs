// Names for Anim.State used by toggle animations. Off is the closed side: the state an
// InterruptibleToggleAnim is in when it finishes playing backwards.
public static class ToggleState
{
    public const AnimationState Off = AnimationState.Closed;
}
