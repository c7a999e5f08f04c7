/*
 * Swaps this object for a list of prepared objects: each target is switched on, placed and turned
 * to match this object, and given this body's motion when both have a Rigidbody2D, then this
 * object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------------------
// This action will replace the gameobject with another gameobject.
// It is designed to be used in conjuction with a collision trigger,
// but can be used anywhere.
//---------------------------------------------------------------------
public class ACTION_Replace : ActionEvent
{
    public List<GameObject> Targets = new List<GameObject>() { null };

    public override void OnEvent()
    {
        foreach(var target in Targets)
        {
            target.SetActive(true);
            target.transform.position = transform.TransformPoint(target.transform.localPosition.Divide(transform.localScale));
            target.transform.rotation = transform.transform.rotation;

            if(GetComponent<Rigidbody2D>() != null && target.GetComponent<Rigidbody2D>() != null)
            {
                // GetPointVelocity at the target's centre of mass carries over both straight and
                // spin motion, so an off-centre piece keeps the speed it had as part of this body.
                target.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().GetPointVelocity(target.GetComponent<Rigidbody2D>().worldCenterOfMass);
                target.GetComponent<Rigidbody2D>().angularVelocity = GetComponent<Rigidbody2D>().angularVelocity;
            }
        }

        Destroy(gameObject);
    }
}
