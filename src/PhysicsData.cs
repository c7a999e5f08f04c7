/*
 * One behaviour's physics settings for an object. Every nullable field is null unless the assigner
 * passed it, and Assigner is the behaviour given as owner in AddPhysicsData and RemovePhysicsData
 * calls.
 */
using UnityEngine;
using System;

[Serializable]
public class PhysicsData
{
    public Behaviour Assigner;
    public float? Linear;
    public float? Angular;
    public int? Layer;
    public float? GravityScale;

    public PhysicsData(Behaviour assigner, float? linear = null, float? angular = null, int? layer = null, float? gravityScale = null)
    {
        Assigner = assigner;
        Linear = linear;
        Angular = angular;
        Layer = layer;
        GravityScale = gravityScale;
    }
}
