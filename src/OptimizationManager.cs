/*
 * Tells scripts whether to skip costly effects. The iPhone 4 and 4S (960 pixels wide, see
 * GetDeviceType) count as low-end devices.
 */
public static class OptimizationManager
{
    public static bool IsLowEndDevice
    {
        get { return GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone4; }
    }
}
