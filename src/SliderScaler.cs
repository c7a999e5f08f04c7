/*
 * On phones, sets this object's x and y scale to 1.65 at Awake, replacing whatever scale it had.
 */
using UnityEngine;

/// <summary>
/// Changes scale of slider on iPhones.
/// </summary>
public class SliderScaler : MonoBehaviour 
{
    float Scale = 1.65f;

    public void Awake()
    {
        if (Globals.GetIOSType() == IOSType.iPhone)
        {
            transform.localScale = new Vector3(Scale, Scale, 1);
        }
        
    }
}
