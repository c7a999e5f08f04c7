/*
 * Extension helpers for strings, 2D bounds, arrays and physics. The core is Sorting, which packs a
 * collider's solidity, interactivity, foreground flags and sprite layer and order into one
 * integer, using the masks from Framework. Higher keys sort ahead.
 */
using System;
using System.Collections.Generic;

using TouchScript.Layers;

using UnityEngine;

public static class FrameworkExtensions
{
    #region String
    /// <summary>
    /// An empty compare counts as a match here and as absent in ExcludeOrEmpty, so both return true
    /// for it.
    /// </summary>
    public static bool ContainsOrEmpty(this string target, string compare)
    {
        if (compare == string.Empty || target.Contains(compare))
        {
            return true;
        }
        return false;
    }

    public static bool ExcludeOrEmpty(this string target, string compare)
    {
        if (compare == string.Empty || !target.Contains(compare))
        {
            return true;
        }
        return false;
    }
    #endregion
    
    #region Bounds 
    public static bool Intersects2D(this Bounds self, Bounds bounds)
    {
        // The z axis is ignored, and edges that only touch count as intersecting because the
        // comparisons are inclusive.
        return (self.min.x <= bounds.max.x && self.max.x >= bounds.min.x) && (self.min.y <= bounds.max.y && self.max.y >= bounds.min.y);
    }
    #endregion
    
    #region Array
    public static void ForEach<T>(this T[] array, Action<T> action)
    {
        foreach (T item in array)
        {
            action(item);
        }
    }     
    public static bool Contains<T>(this T[] array, T obj)
    {
        foreach (var item in array)
        {
            if (EqualityComparer<T>.Default.Equals(item, obj)) 
                return true;
        }
        return false;
    }
    public static T Find<T>(this T[] array, Predicate<T> predicate)
    {
        foreach (var item in array)
        {
            if (predicate(item)) 
                return item;
        }
        // With no match this returns default(T), which for value types cannot be told apart from a
        // real zero item.
        return default(T);
    }
    public static List<T> FindAll<T>(this T[] array, Predicate<T> predicate)
    {
        List<T> list = new List<T>();
        foreach (var item in array)
        {
            if (predicate(item)) 
                list.Add(item);
        }
        return list;
    }
    #endregion

    #region Rigidbody2D
    public static void AddPhysicsData(this Rigidbody2D target, Behaviour assigner, float? linear = default(float?), float? angular = default(float?), int? layer = default(int?), float? gravityScale = default(float?))
    {
        // Null arguments are passed through unchanged to the PhysicsDataManager singleton;
        // assigner identifies whose settings are added or later removed.
        PhysicsDataManager.Instance.AddPhysicsData(target, assigner, linear, angular, layer, gravityScale);
    }
    public static void RemovePhysicsData(this Rigidbody2D target, Behaviour assigner)
    {
        PhysicsDataManager.Instance.RemovePhysicsData(target, assigner);
    }
    #endregion    
    
    #region Collider2D
    /// <summary>
    /// Example: a non-trigger collider on a non-kinematic Rigidbody2D, with no SCR_IsForeground and
    /// a sprite on the Default layer at order 5. This gives graphics 553648138, plus solid 33554432
    /// and interactable 1, so 587202571.
    /// </summary>
    public static int Sorting(this Collider2D other)
    {
        int value = 0;
        int graphicsSort = 0;
        
        SpriteRenderer[] renderers = other.GetComponents<SpriteRenderer>();
        // Takes the highest key among renderers on this object only, not its children; since layer
        // bits lie above the order, the highest layer wins first.
        foreach (SpriteRenderer renderer in renderers)
        {
            graphicsSort = Mathf.Max(graphicsSort, renderer.SortingGraphics());
        }
        
        SCR_IsForeground comp = other.GetComponent<SCR_IsForeground>();
        
        bool isRigidbody = other.attachedRigidbody != null;
        bool isSolid = !other.isTrigger;
        if (comp != null)
        {
            // BlockEvents makes even a trigger collider count as solid.
            isSolid |= comp.BlockEvents;
        }
        
        if (isSolid)
        {
            value |= Framework.MaskingIsSolid;
        }
        // Interactable requires both a non-kinematic rigidbody and solidity.
        if (isRigidbody && !other.attachedRigidbody.isKinematic && isSolid)
        {
            value |= Framework.MaskingIsInteractable;
        }
        if (comp != null)
        {
            value |= Framework.MaskingIsForeground;
            if (!comp.MoveToBack)
            {
                value |= Framework.MaskingNotMoveToBack;
            }
        }
        
        return value | graphicsSort;
    }
    #endregion
    
    #region SpriteRenderer    
    public static int SortingGraphics(this SpriteRenderer other)
    {
        int sortingLayer = Framework.MaskingIsLayerDefault;
        // Any sorting layer other than these two names maps to the default bit.
        if (other.sortingLayerName == "Background")
        {
            sortingLayer = Framework.MaskingIsLayerBackground;
        }
        else if (other.sortingLayerName == "Foreground")
        {
            sortingLayer = Framework.MaskingIsLayerForeground;
        }
        
        int order = other.sortingOrder;
        // Keeps the low 22 bits and sets bit 23 for non-negative orders. Negatives therefore rank
        // below all non-negatives, and ordering holds from -4194304 to 4194303. For example, -1
        // encodes to 8388606 and 0 to 16777216.
        int value = (order & 0x3fffff);
        if (Math.Sign(order) >= 0)
        {
            value = (value | 0x800000);
        }
        // The shift frees bit 0 for the interactable flag.
        value = (value << 1);
        
        return sortingLayer | value;
    }
    #endregion
}
