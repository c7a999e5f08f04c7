/*
 * Forwards a click to the assigned SCR_LocalizedLabel's OnClickExternal.
 */
using UnityEngine;

public class LocalizedLabelClickForward : MonoBehaviour, IOnClick
{
    public SCR_LocalizedLabel Target;

    public void OnClick()
    {
        Target.OnClickExternal();
    }
}
