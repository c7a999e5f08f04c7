/*
 * Each physics step, tells Physics2D to ignore collisions between this object's collider and every
 * collider in Ignore.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Custom_IgnoreCollision : MonoBehaviour
{
    public List<Collider2D> Ignore;

    public void FixedUpdate() {
        foreach(var collider in this.Ignore) {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), collider);
        }
    }
}
