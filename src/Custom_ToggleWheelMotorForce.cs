/*
 * On its event, flips useMotor on each listed wheel joint, so successive events switch the motors
 * on and off.
 */
using System.Collections.Generic;
using GlobalsExtensions;
using UnityEngine;

public class Custom_ToggleWheelMotorForce : ActionEvent
{
    public List<WheelJoint2D> Targets = new List<WheelJoint2D>();

    public override void OnEvent()
    {
        foreach(var target in this.Targets)
        {
                target.GetComponent<WheelJoint2D>().useMotor = !target.GetComponent<WheelJoint2D>().useMotor;
        }

    }
}
