/// <summary>
/// Five states, Min to Max, numbered 0 to 4 in declared order.
/// </summary>
public enum AnimateNumberState
{
    Min,
    Moving,
    ReachMax,
    ReachMin,
    Max
}
