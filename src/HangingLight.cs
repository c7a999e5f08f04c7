/*
 * At start, sets the cord's connected anchor to this position and gives the ball a random nudge
 * scaled by its mass.
 */
using UnityEngine;

public class HangingLight : MonoBehaviour
{
    public HingeJoint2D Cord;
    public Rigidbody2D Ball;

    public void Start()
    {
        Cord.connectedAnchor = transform.position;
        Ball.AddForce(Random.insideUnitCircle * Ball.mass * 25);
    }
}
