/// <summary>
/// Receives OnPinchZoom, with a PinchZoomData, when a pinch over its object fires.
/// </summary>
public interface IOnPinchZoom
{
    void OnPinchZoom(PinchZoomData data);
}
