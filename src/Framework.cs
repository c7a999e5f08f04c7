/*
 * Shared constants and static helpers. The masking bits are combined by
 * FrameworkExtensions.Sorting into one integer sort key. The rest are logging wrappers that wrap
 * text in Unity rich-text size and colour tags, prefab loading from Resources, copying of 2D
 * colliders and a two-step fixed-update wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TouchScript.Layers;

using UnityEngine;
using Object = UnityEngine.Object;

public static class Framework
{
    private const string HeadingSize = "12";
    private const string DetailSize = "11";
    
    /// <summary>
    /// The key uses bit 0 for interactable and bits 25 to 30 for flags and layer; bits 1 to 24 are
    /// left for the sprite order encoded by SortingGraphics. Because the layer bits are highest,
    /// layer dominates any comparison of keys, then foreground and solid flags, then order.
    /// </summary>
    public const int MaskingIsInteractable = (1 << 0);
    public const int MaskingIsSolid = (1 << 0) << 25; //33554432
    public const int MaskingIsForeground = (1 << 0) << 26; // 67108864
    public const int MaskingNotMoveToBack = (1 << 0) << 27; // 134217728
    public const int MaskingIsLayerBackground = (1 << 0) << 28; // 268435456
    public const int MaskingIsLayerDefault = (1 << 0) << 29;// 536870912
    public const int MaskingIsLayerForeground = (1 << 0) << 30; // 1073741824
    
    public static float dpi
    {
        get
        {
            // Screen.dpi reports 0 when unknown, in which case 326 is used.
            float dpi = Screen.dpi;
            if (dpi == 0)
            {
                dpi = 326.0f;
            }
				
            return dpi;
        }
    }
	
    public static void LogError(string text, Object context = null)
    {
        LogError(text, null, context);
    }
    public static void LogError(string headingText, string detailText, Object context = null)
    {
        // The heading is always emitted. The detail line is added in grey at a smaller size only
        // when detailText is neither null nor empty.
        string heading = "<size="+HeadingSize+">" + headingText + "</size>\n";
        string detail = string.Empty;
        if (detailText != null && detailText != string.Empty)
        {
            detail = "<color=#808080FF><size="+DetailSize+">" + detailText + "</size></color>\n";
        }

        // The context object, when given, is passed along so the log entry links to it.
        if (context == null)
        {
            Debug.LogError(heading + detail);
        }
        else
        {
            Debug.LogError(heading + detail, context);
        }
    }
    
    public static void Log(string text, Object context = null)
    {
        string heading = "<size="+HeadingSize+">" + text + "</size>\n";

        if (context == null)
        {
            Debug.Log(heading);
        }
        else
        {
            Debug.Log(heading, context);
        }
    }

    public static void LogWarning(string text, Object context = null)
    {
        string heading = "<size="+HeadingSize+">" + text + "</size>\n";

        if (context == null)
        {
            Debug.LogWarning(heading);
        }
        else
        {
            Debug.LogWarning(heading, context);
        }
    }
    
    public static Vector3 Divide(Vector3 a, Vector3 b)
    {
        // Divides component by component; a zero component in b yields infinity or NaN under float
        // rules rather than an exception.
        return new Vector3(a.x/b.x, a.y/b.y, a.z/b.z);
    }
    
    public static GameObject Instantiate(string resourceName, Transform parentTo = null)
    {
        // Asks for the Transform because every GameObject has one, so this returns the
        // instantiated object itself.
        return Instantiate<Transform>(resourceName, parentTo).gameObject;
    }
    
    public static T Instantiate<T>(string resourceName, Transform parentTo = null) where T : Component
    {
        // resourceName is a path under a Resources folder. The object is created even when T is
        // absent from it, in which case null is returned.
        var go = Object.Instantiate(Resources.Load<GameObject>(resourceName));
        
        if (parentTo != null)
        {
            // Without a parent the clone keeps its prefab placement; with one it is reset to the
            // parent's origin.
            go.transform.SetParentZeroOut(parentTo);
        }
        
        return go.GetComponent<T>();
    }
    
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        // Only the three 2D collider types below are handled. Each copy gets the trigger flag and
        // shared material plus that shape's geometry: offset and size, offset and radius, or
        // points. Any other type adds nothing and returns null.
        if (original is BoxCollider2D)
        {
            BoxCollider2D collider = original as BoxCollider2D;
            BoxCollider2D copy = destination.AddComponent<BoxCollider2D>();
            copy.isTrigger = collider.isTrigger;
            copy.sharedMaterial = collider.sharedMaterial;
            copy.offset = collider.offset;
            copy.size = collider.size;
            return copy as T; 
        }
        else if (original is CircleCollider2D)
        {
            CircleCollider2D collider = original as CircleCollider2D;
            CircleCollider2D copy = destination.AddComponent<CircleCollider2D>();
            copy.isTrigger = collider.isTrigger;
            copy.sharedMaterial = collider.sharedMaterial;
            copy.offset = collider.offset;
            copy.radius = collider.radius;
            return copy as T; 
        }
        else if (original is PolygonCollider2D)
        {
            PolygonCollider2D collider = original as PolygonCollider2D;
            PolygonCollider2D copy = destination.AddComponent<PolygonCollider2D>();
            copy.isTrigger = collider.isTrigger;
            copy.sharedMaterial = collider.sharedMaterial;
            copy.points = collider.points;
            return copy as T;
        }
        return null;
    }
    
    /// <summary>
    /// Yields twice, so the caller resumes after the second fixed update rather than the first.
    /// </summary>
    public static IEnumerator WaitForFixedUpdateSkipOnce()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
    }
  
}
