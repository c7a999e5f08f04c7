/*
 * Pushes a target in-game object with a mass-scaled force and torque on each event. It wakes the
 * target first, then waits two fixed physics steps before pushing. If no target is assigned, Awake
 * takes the SCR_InGameObject on this object, or else one in a parent.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class ACTION_ApplyForce : ActionEvent
{
    public SCR_InGameObject Target;

    public Vector2 Force = new Vector2(0.0f, 100f);
    public float Torque = 0.0f;

    public void Awake()
    {
        if (Target == null)
        {
            Target = GetComponent<SCR_InGameObject>();
        }

        if (Target == null)
        {
            Target = GetComponentInParent<SCR_InGameObject>();
        }
    }

    public override void OnEvent()
    {
        Target.ForceWakeUp();
        StartCoroutine(AddForceDelay());
    }

    public IEnumerator AddForceDelay()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        // Force and torque are scaled by the body's mass, so the change in motion does not depend
        // on mass. The torque sign is flipped, so a positive Torque turns the body clockwise.
        Target.GetComponent<Rigidbody2D>().AddForce(Force * Target.GetComponent<Rigidbody2D>().mass * 10);
        Target.GetComponent<Rigidbody2D>().AddTorque(Torque * Target.GetComponent<Rigidbody2D>().mass * -10);
    }
}
