/// <summary>
/// Names two directions, Up and Down; an unset field holds Up.
/// </summary>
public enum SortDirection
{
    Up,
    Down
}
