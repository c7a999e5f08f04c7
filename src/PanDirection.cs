// SCR_InteractObject casts 0..3 in this order.
public enum PanDirection
{
    Up,
    Down,
    Left,
    Right,
    None
}
