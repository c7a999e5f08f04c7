using UnityEngine;

/// <summary>
/// Moves the camera to a peek area facing its direction. At start it hides its parent when no peek
/// area faces that way.
/// </summary>
public class NavigationArrow : ActionEvent {

    public PeekAreaDirection Direction;

    public void Start() {
        bool found = false;
        foreach (var data in FindObjectsOfType<SCR_PeekAreaData>()) {
            if (data.Direction == Direction) {
                found = true;
                break;
            }
        }

        if (!found) {
            transform.parent.gameObject.SetActive(false);
        }
    }
    public override void OnEvent() {
        // Every matching peek area gets Goto, in the order they are found.
        foreach (var data in FindObjectsOfType<SCR_PeekAreaData>()) {
            if (data.Direction == Direction) {
                data.Goto();
            }
        }
    }
}
