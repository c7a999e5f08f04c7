/// <summary>
/// Receives OnClick, with no arguments, when its object is clicked.
/// </summary>
public interface IOnClick
{
    void OnClick();
}
