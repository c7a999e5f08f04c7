// The four states of a two-way animation. The project uses two namings for the moving states:
// OpenAnimating and ClosedAnimating are aliases of Opening and Closing, with the same values.
// Declared globally, it hides UnityEngine.AnimationState in the game's scripts.
public enum AnimationState
{
    Closed,
    Open,
    Opening,
    Closing,
    OpenAnimating = Opening,
    ClosedAnimating = Closing
}
