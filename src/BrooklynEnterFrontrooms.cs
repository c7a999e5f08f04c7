/*
 * Each frame, compares the two reveal-slider x positions with the room edges and sends the event
 * while one slider is right of rightEdgeOfRooms and the other is left of leftEdgeOfRooms, in
 * either order.
 */
using UnityEngine;

public class BrooklynEnterFrontrooms : Trigger
{
    private float xClipping = 0.0f;
    private float xReveal = 0.0f;
    public float rightEdgeOfRooms = -1.0f;
    public float leftEdgeOfRooms = -10.0f;

    private void Update() {
        this.xReveal = RevealSliderManager.Instance.SliderElements[0].transform.position.x;
        this.xClipping = RevealSliderManager.Instance.SliderElements[1].transform.position.x;

        // Here the clipping slider is right of the rooms and the reveal slider is left of them;
        // the next check covers the mirrored case.
        if (this.xClipping > this.rightEdgeOfRooms && this.xReveal < this.leftEdgeOfRooms) {
            this.SendEvent();
        }
        if (this.xClipping < this.leftEdgeOfRooms && this.xReveal > this.rightEdgeOfRooms) {
            this.SendEvent();
        }
    }
}
