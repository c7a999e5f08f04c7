/*
 * Activates the phone or tablet variant of a HUD at Awake, based on the reported device type; any
 * other device type leaves both objects unchanged.
 */
using UnityEngine;

public class HudSwitch : MonoBehaviour 
{
    public GameObject iPhone;
    public GameObject iPad;

	public HudSwitch() {}

    public void Awake()
    {
        if (Globals.GetIOSType() == IOSType.iPhone)
        {
            iPhone.SetActive(true);
            iPad.SetActive(false);
        }
        else if (Globals.GetIOSType() == IOSType.iPad)
        {
            iPhone.SetActive(false);
            iPad.SetActive(true);
        }

    }
}
