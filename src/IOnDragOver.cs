/// <summary>
/// Receives OnDragOver, with the SCR_InGameObject being dragged over this one.
/// </summary>
public interface IOnDragOver
{
    void OnDragOver(SCR_InGameObject draggedObject);
}
