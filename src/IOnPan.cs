/// <summary>
/// Receives OnPan, with a DragData, for each pan step of 30 px of movement.
/// </summary>
public interface IOnPan
{
    void OnPan(DragData input);
}
