/*
 * Once at start, pins the object to the middle of the screen's right or left edge, 10 units in
 * front of the HUD camera, then disables itself. Other sides keep their position.
 */
using UnityEngine;

public class PinToScreen : MonoBehaviour {

    public Camera HudCamera;
    public PinToScreenSide Side;

    private void Start() {
        switch (Side) {
            case PinToScreenSide.Right:
                transform.position = HudCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, 10));
                break;
            case PinToScreenSide.Left:
                transform.position = HudCamera.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 10));
                break;
        }
        enabled = false;
    }
}
