/// <summary>
/// Receives OnPhysicsOverlapEnd, with the SCR_InGameObject that has stopped overlapping.
/// </summary>
public interface IOnPhysicsOverlapEnd
{
    void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject);
}
