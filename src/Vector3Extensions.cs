using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// Divides component by component, as Framework.Divide does.
    /// </summary>
    public static Vector3 Divide(this Vector3 a, Vector3 b)
    {
        return Framework.Divide(a, b);
    }
}
