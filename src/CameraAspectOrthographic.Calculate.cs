/*
 * The fitting step of CameraAspectOrthographic. On a window narrower than the target aspect the
 * orthographic size grows so that the target width still fits; on a wider window the size is
 * kept. When the size grows, the camera moves so that the aligned edge stays where it was: Top
 * keeps the top edge, Bottom keeps the bottom edge, None keeps the centre.
 */
using UnityEngine;

public partial class CameraAspectOrthographic
{
    private float CalculateNewCamPosition(ref Vector3 camPosition, float currentSize, CameraAlignment align)
    {
        float scaleHeight = windowAspect / targetAspect;
        if (scaleHeight >= 1f)
        {
            return currentSize;
        }

        float newSize = currentSize / scaleHeight;
        float grow = newSize - currentSize;

        switch (align)
        {
            case CameraAlignment.Top:
                camPosition.y -= grow;
                break;
            case CameraAlignment.Bottom:
                camPosition.y += grow;
                break;
        }

        return newSize;
    }
}
