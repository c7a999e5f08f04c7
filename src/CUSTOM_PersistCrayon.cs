using System.Linq;
using UnityEngine;

public class CUSTOM_PersistCrayon : SCR_ActionPanelNotify, IAction, IActionTrigger
{
    public enum CrayonColor
    {
        Fifth,
        Fourth,
        Third,
        Second,
        First
    }

    public CrayonColor CurrentColor = CrayonColor.First;

    //Set this from the pre-existing lines storage
    public override void Notify(GameObject spawnPrefab)
    {      
        CurrentColor = findColorFromObject(spawnPrefab);
    }   

    public void OnEvent()
    {
        var triggers = GameObject.Find("ElementHolder").GetComponentsInChildren<TRIGGER_OnClick>();
        triggers[(int)CurrentColor].OnClick();
    }

    //this logic assumes the crayons will be in a fixed order in the action panel... mostly for validation purposes
    CrayonColor findColorFromObject(GameObject obj)
    {
        var completeCrayons = GameObject.Find("ElementHolder").GetComponentsInChildren<ActionPanelElement>();

        for (int index=0; index < completeCrayons.Length; index ++)
        {
            if (obj.name == completeCrayons[index].GetSpawnPrefab().name )
            {
                return (CrayonColor)index;
            }
        }
        return CrayonColor.Fifth;
    }
}
