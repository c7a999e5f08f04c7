/*
 * Lets behaviours change a Rigidbody2D's drag, layer and gravity scale for as long as they need and
 * take the change back again (FrameworkExtensions.AddPhysicsData / RemovePhysicsData). A body with an
 * SCR_InGameObject keeps its own list of these (SCR_InGameObject.AddPhysicsData). For any other body
 * the list is kept here, started with the body's own values, and applied at once the same way: the
 * highest drags win, the layer and gravity scale come from the latest entry that sets them. When the
 * last behaviour's entry is removed the body has its own values back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicsDataManager
{
    private static PhysicsDataManager instance;

    public static PhysicsDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhysicsDataManager();
            }
            return instance;
        }
    }

    private readonly Dictionary<Rigidbody2D, List<PhysicsData>> bodies = new Dictionary<Rigidbody2D, List<PhysicsData>>();

    public void AddPhysicsData(Rigidbody2D body, Behaviour assigner, float? linear, float? angular, int? layer, float? gravityScale)
    {
        if (body == null)
        {
            return;
        }

        SCR_InGameObject ingame = body.GetComponent<SCR_InGameObject>();
        if (ingame != null)
        {
            ingame.AddPhysicsData(assigner, linear, angular, layer, gravityScale);
            return;
        }

        List<PhysicsData> list;
        if (!bodies.TryGetValue(body, out list))
        {
            ForgetDestroyedBodies();
            list = new List<PhysicsData>();
            list.Add(new PhysicsData(null, body.drag, body.angularDrag, body.gameObject.layer, body.gravityScale));
            bodies.Add(body, list);
        }

        list.Add(new PhysicsData(assigner, linear, angular, layer, gravityScale));
        Apply(body, list);
    }

    public void RemovePhysicsData(Rigidbody2D body, Behaviour assigner)
    {
        if (body == null)
        {
            return;
        }

        SCR_InGameObject ingame = body.GetComponent<SCR_InGameObject>();
        if (ingame != null)
        {
            ingame.RemovePhysicsData(assigner);
            return;
        }

        List<PhysicsData> list;
        if (bodies.TryGetValue(body, out list))
        {
            // The first entry holds the body's own values and stays.
            PhysicsData own = list[0];
            list.RemoveAll(a => a != own && (object)a.Assigner == (object)assigner);
            Apply(body, list);
            if (list.Count <= 1)
            {
                bodies.Remove(body);
            }
        }
    }

    private static void Apply(Rigidbody2D body, List<PhysicsData> list)
    {
        float linear = 0;
        float angular = 0;
        int? layer = null;
        float? gravity = null;

        foreach (var data in list)
        {
            if (data.Assigner != null && !data.Assigner.enabled)
            {
                continue;
            }
            if (data.Linear != null)
            {
                linear = Mathf.Max(linear, data.Linear.Value);
            }
            if (data.Angular != null)
            {
                angular = Mathf.Max(angular, data.Angular.Value);
            }
            if (data.Layer != null)
            {
                layer = data.Layer.Value;
            }
            if (data.GravityScale != null)
            {
                gravity = data.GravityScale.Value;
            }
        }

        if (!body.isKinematic)
        {
            body.drag = linear;
            body.angularDrag = angular;
        }
        if (layer != null && body.gameObject.layer != layer.Value)
        {
            body.gameObject.SetLayerRecursively(layer.Value);
        }
        if (gravity != null)
        {
            body.gravityScale = gravity.Value;
        }
    }

    private void ForgetDestroyedBodies()
    {
        List<Rigidbody2D> destroyed = new List<Rigidbody2D>();
        foreach (Rigidbody2D body in bodies.Keys)
        {
            if (body == null)
            {
                destroyed.Add(body);
            }
        }
        destroyed.ForEach(a => bodies.Remove(a));
    }
}
