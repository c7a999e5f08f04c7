using UnityEngine;

// Reads or sets one axis of a transform's world position, and builds scales.
public static class TransformExtensions
{
    public static void SetPositionX(this Transform transform, float x)
    {
        Vector3 position = transform.position;
        position.x = x;
        transform.position = position;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.position;
        position.y = y;
        transform.position = position;
    }

    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 position = transform.position;
        position.z = z;
        transform.position = position;
    }

    public static float GetPositionX(this Transform transform)
    {
        return transform.position.x;
    }

    public static float GetPositionZ(this Transform transform)
    {
        return transform.position.z;
    }

    /// <summary>
    /// Returns the local scale with x and y both set to scale and z kept. The transform itself is
    /// left unchanged: callers assign the result or tween to it.
    /// </summary>
    public static Vector3 SetScaleXY(this Transform transform, float scale)
    {
        return new Vector3(scale, scale, transform.localScale.z);
    }
}
