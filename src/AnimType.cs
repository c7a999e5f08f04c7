/// <summary>
/// Abstract animation style with a public Current value; subclasses step it in Update(deltaTime),
/// report IsAnimating, and handle OnToggle.
/// </summary>
public abstract class AnimType{

    public float Current;

    public abstract bool IsAnimating();
    public abstract void Update(float deltaTime);
    public abstract void OnToggle();

}
