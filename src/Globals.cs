/*
 * Caches the iOS device type, asking External only on the first call.
 */
using UnityEngine;

public static class Globals
{
    private static IOSType? iosType = null;

    public static IOSType GetIOSType()
    {
        if(iosType == null) { iosType = External.GetIOSType(); }
        return iosType.Value;
    }
}
