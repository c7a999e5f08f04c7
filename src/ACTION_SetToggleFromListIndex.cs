/*
 * Action event that sets a toggle-from-list component to a fixed index.
 */
using UnityEngine;

public class ACTION_SetToggleFromListIndex : ActionEvent 
{
    public ACTION_ToggleFromList Target;
    public int Index;

    public override void OnEvent()
    {
        Target.SetIndex(Index, true);
    }
}
