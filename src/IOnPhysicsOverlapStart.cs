/// <summary>
/// Receives OnPhysicsOverlapStart, with the SCR_InGameObject that has begun overlapping.
/// </summary>
public interface IOnPhysicsOverlapStart
{
    void OnPhysicsOverlapStart(SCR_InGameObject overlapObject);
}
