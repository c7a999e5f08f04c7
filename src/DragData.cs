/*
 * Holds a pan direction with a trigger count that starts at the given limit.
 */
using UnityEngine;

public class DragData
{
    public PanDirection Direction;
    public int TriggerTimes;
    
    public DragData(PanDirection direction, int triggerLimit)
    {
        Direction = direction;
        TriggerTimes = triggerLimit;
    }
}
