public enum DragResizeBehaviour
{
    On,
    Off
}
