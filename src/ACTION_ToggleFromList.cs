/*
 * Shows one object from a list at a time and steps to the next entry on each event. At the last
 * entry it either stops or wraps to the first. Start hides every other entry at once. Later steps
 * add SCR_DisableWithFadeOut to each outgoing object that is still active, once per object, and
 * activate the new one.
 */
using UnityEngine;

public class ACTION_ToggleFromList : ActionEvent {
    [Header("First is toggled by default, and auto advancing as event is received.")]
    public GameObject[] Target = new GameObject[2];

    public bool IsLoop;

    protected int index = 0;

    public GameObject ActiveTarget {
        get {
            return Target[index];
        }
    }

    public void Start() {
        UpdateGraphics(false);
    }

    public override void OnEvent() {
        // Without IsLoop, the last entry absorbs further events. Example with three targets and
        // IsLoop set: index 2 becomes 3, then wraps to 0.
        if (index >= Target.Length-1 && !IsLoop)
            return;
        index++;
        if (IsLoop)
            index %= Target.Length;
        UpdateGraphics();
    }

    void UpdateGraphics(bool animate = true) {
        // The clamp also bounds values given to SetIndex, so SetIndex(9) on a three-entry list
        // shows the last entry.
        index = Mathf.Clamp(index, 0, Target.Length - 1);

        foreach (GameObject t in Target) {
            if (t != null && t.activeSelf && t != ActiveTarget) {
                if (animate) {
                    if (t.GetComponent<SCR_DisableWithFadeOut>() == null)
                        t.AddComponent<SCR_DisableWithFadeOut>();
                } else
                    t.SetActive(false);
            }
        }
        if (ActiveTarget != null && !ActiveTarget.activeSelf)
            ActiveTarget.SetActive(true);
    }

    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value, bool animate = true) {
        index = value;
        UpdateGraphics(animate);
    }
}
