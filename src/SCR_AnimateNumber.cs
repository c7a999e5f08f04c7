/*
 * Moves a hidden position between 0 and 1 toward whichever end Set last chose. It exposes that
 * position squared, both raw and mapped onto Min to Max, and fires callbacks when it leaves or
 * reaches an end.
 */
using UnityEngine;

public class SCR_AnimateNumber : MonoBehaviour {
    public float Min;
    public float Max = 1f;
    public float Speed = 1f;

    /// <summary>
    /// With Min 2, Max 4 and position 0.5, Value is 2 + 0.25 × 2 = 2.5.
    /// </summary>
    public float Value {
        get {
            //apply ^2 for nicer looking animations.
            return Min + current * current * (Max - Min);
        }
    }

    public float Raw {
        get {
            return current * current;
        }
        // The setter writes the position without squaring, so after setting 0.5, Raw reads 0.25.
        // Setting it also restarts movement, so the end callbacks fire again.
        set {
            current = value;
            state = AnimateNumberState.Moving;
        }
    }

    private float current;
    private float direction;
    private AnimateNumberState state = AnimateNumberState.Min;

    internal System.Action ReachMin;
    internal System.Action ReachMax;
    internal System.Action MoveFromMin;
    internal System.Action MoveFromMax;
    public void Update() {
        switch (state) {
            case AnimateNumberState.Moving:
                // Speed is the number of seconds for a full sweep: at Speed 2 the position moves
                // 0.5 per second.
                current += direction * Time.deltaTime * (1 / Speed);
                if (current >= 1) {
                    state = AnimateNumberState.ReachMax;
                    current = 1;
                } else if (current <= 0) {
                    state = AnimateNumberState.ReachMin;
                    current = 0;
                }
                break;
            // Reaching an end passes through a one-frame state, so its callback runs on the next
            // Update.
            case AnimateNumberState.ReachMin:
                state = AnimateNumberState.Min;
                if (ReachMin != null) ReachMin();
                break;
            case AnimateNumberState.ReachMax:
                state = AnimateNumberState.Max;
                if (ReachMax != null) ReachMax();
                break;
            case AnimateNumberState.Min:
                if (direction > 0) {
                    state = AnimateNumberState.Moving;
                    if (MoveFromMin != null) MoveFromMin();
                }
                break;
            case AnimateNumberState.Max:
                if (direction < 0) {
                    state = AnimateNumberState.Moving;
                    if (MoveFromMax != null) MoveFromMax();
                }
                break;
        }
    }

    public void Set(bool dir) {
        Set(dir ? 1 : -1);
    }
    public void Set(float dir) {
        direction = dir;
    }
}
