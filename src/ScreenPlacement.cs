using UnityEngine;

//ADDITIONAL USAGE: attach this script to any touchscript gameobject, get the script attached to your gameobject, and call the extension method "ScreenPlacement". The extension method it calls is the same as this script, so you could theoretically put that extension anywhere in your scripts to move your gameobject.

[ExecuteInEditMode]
public class ScreenPlacement : MonoBehaviour
{
    public ScreenPosition position;
    public Vector2 pixelOffset;
    public bool lerp;

    protected virtual void Update()
    {
        transform.ScreenPlacement(position, pixelOffset, lerp);
    }
}
