/// <summary>
/// Six flow kinds, ActionPanel (0) to ExitToIntro (5), read through IFlowData.FlowType.
/// </summary>
public enum FlowType
{
    ActionPanel,
    NavigationOverlay,
    MainTargetArea,
    MainTargetAreaActionPanel,
    Peek,
    ExitToIntro
}
