/*
 * On Awake, sets the SysFontText's alpha to zero, keeping its RGB, so it starts invisible.
 */
using UnityEngine;
using GlobalsExtensions;

public class LocalizedLabelText : MonoBehaviour
{
    public void Awake()
    {
        GetComponent<SysFontText>().FontColor = GetComponent<SysFontText>().FontColor.SetAlpha(0.0f);
    }
}
