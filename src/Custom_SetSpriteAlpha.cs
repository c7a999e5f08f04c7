/*
 * On its event, sets the assigned sprite's alpha to newAlpha and keeps its RGB; a negative
 * newAlpha makes it fully transparent white instead, and without a renderer nothing happens.
 */
using GlobalsExtensions;
using UnityEngine;

public class Custom_SetSpriteAlpha : ActionEvent
{

    public SpriteRenderer spRndr;
    public float newAlpha = 0.5f;

    public override void OnEvent()
    {
        if(spRndr)
        {
            Color iTemp = spRndr.color;
            iTemp.a = newAlpha;
            if(iTemp.a>=0)
            {
                Color newColor = new Color(iTemp.r, iTemp.g, iTemp.b, iTemp.a);
                spRndr.color = newColor;
            }
            else
            {
                spRndr.color = new Color(1, 1, 1, 0);
            }
        }
    }

}
