/*
 * Slides the arrow along x with its animated number, and each press reverses the direction. The
 * first press heads toward Max.
 */
using UnityEngine;

public class SCR_ActionPanelArrow : ActionEvent {
    public SCR_AnimateNumber Animate;

    private bool dir;

    public void Update() {
        transform.localPosition = new Vector3(Animate.Value, 0, 0);
    }

    public override void OnEvent() {
        dir = !dir;
        Animate.Set(dir);
    }
}
