/// <summary>
/// Data that names its kind through the read-only FlowType property.
/// </summary>
public interface IFlowData
{
    FlowType FlowType { get; }
}
