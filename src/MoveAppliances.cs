/*
 * Places the object on screen through ScreenPlacement and scales the pixel offset for screens that
 * are not 4:3. With resizeAtStart, Start sets the offset once and Update no longer repositions.
 * Otherwise Update places it every frame with the inspector offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoveAppliances : ScreenPlacement
{
    public Vector2 defaultPixelOffset;
    public bool resizeAtStart;
    public bool scaleAspect;

    void Start()
    {

        float targetAspect = 1.3333334f;
        // determine the game window's current aspect ratio
        float windowaspect = (float)Screen.width / (float)Screen.height;
        // current viewport height should be scaled by this amount
        float scaleheight = targetAspect / windowaspect;

        // Truncating to tenths treats screens close to 4:3 as exact. On 16:9, scaleheight is
        // 1.333/1.778 = 0.75, which gives 7, so the offset is scaled.
        if (resizeAtStart && ((int)( scaleheight * 10) != 10))
        {
            if (scaleAspect)
            {
                pixelOffset = new Vector2(defaultPixelOffset.x * scaleheight, defaultPixelOffset.y * scaleheight);
            }
            else
            {
                pixelOffset = new Vector2(defaultPixelOffset.x, defaultPixelOffset.y * scaleheight);
            }
            transform.ScreenPlacement(position, pixelOffset);
        }
        else if (resizeAtStart && ((int)(scaleheight * 10) == 10))
        {
            pixelOffset = defaultPixelOffset;
            transform.ScreenPlacement(position, pixelOffset);
        }
    }

    protected override void Update()
    {
        if (!resizeAtStart)
        {
            transform.ScreenPlacement(position, pixelOffset);
        }
    }
}
