// Only NoGravity is referenced by the scripts.
public enum ResetToInitalAreaAnimationStyle
{
    NoGravity
}
