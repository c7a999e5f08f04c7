/// <summary>
/// Names two camera choices; an unset field holds CameraTargetMain, value 0.
/// </summary>
public enum SetupDataCameraType
{
    CameraTargetMain,
    Navigation
}
