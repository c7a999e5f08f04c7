/// <summary>
/// Receives OnDragStart, with no arguments, when its object begins to be dragged.
/// </summary>
public interface IOnDragStart
{
    void OnDragStart();
}
