/*
 * When one of three named spoons is dragged over, tints the spill particles to that spoon's
 * colour. It also tells the spawner which spilled prefab to use, through message names matching
 * CUSTOM_SpawnSpilled's setters. Any other name is ignored.
 */
using UnityEngine;

public class CUSTOM_EmptyScoop : MonoBehaviour, IOnDragOver
{
    const string charName = "Spoon Pantry charcoal";
    const string lentilsName = "Spoon Pantry Lentils";
    const string grainName = "Spoon Pantry Grain";

    public ParticleSystem spillPS;
    public Color charColor;
    public Color lentilColor;
    public Color grainColor;

    public CUSTOM_SpawnSpilled spawningObject;

    public void OnDragOver(SCR_InGameObject draggedObject)
    {
        if (draggedObject.name == charName)
        {
            spillPS.startColor = charColor;
            spawningObject.SendMessage("SetCharcoal");
        }
        else if (draggedObject.name == lentilsName)
        {
            spillPS.startColor = lentilColor;
            spawningObject.SendMessage("SetLentil");
        }
        else if (draggedObject.name == grainName)
        {
            spillPS.startColor = grainColor;
            spawningObject.SendMessage("SetGrain");
        }
    }
}
