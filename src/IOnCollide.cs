/// <summary>
/// Receives OnCollide, with a CollisionData, for each collision its object reports.
/// </summary>
public interface IOnCollide
{
    void OnCollide(CollisionData data);
}
