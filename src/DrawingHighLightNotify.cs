using System.Linq;
using UnityEngine;

//a script to create a quick way to change the alpha of a highlight color.
//currently this assumes the stock crayon colors will be used

[RequireComponent(typeof(SpriteRenderer))]
public class DrawingHighLightNotify : SCR_ActionPanelNotify
{
    public string PrefabName = string.Empty;
    public Sprite[] highlightSprites = new Sprite[5];

    public override void Notify(GameObject spawnPrefab)
    {
        PrefabName = spawnPrefab.name;
        
        foreach (var spr in highlightSprites)
        {
            if (spr.name.Contains(PrefabName))
            {
                this.GetComponent<SpriteRenderer>().sprite = spr ; 
            }
        }
    }
}
