/*
 * Pairs an in-game object with the 2D collision reported for it.
 */
using UnityEngine;

public class CollisionData
{
    public SCR_InGameObject GameObject;
    public Collision2D Collision;

    public CollisionData(SCR_InGameObject obj, Collision2D coll)
    {
        GameObject = obj;
        Collision = coll;
    }
}
