/*
 * In Awake, sets a panel's width and its horizontal anchored offset to the same device-dependent
 * value from GetDeviceType's detailed device. The value is 180 for iPhone4 and iPhone5, 115 for
 * iPad, and 230 for iPadRetina and unlisted devices.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizePanel : MonoBehaviour {
    public RectTransform panelTransform;

    public float originalWidth = 1536;
    private float _panelSize = 230f;

    void Awake()
    {
        float widthDivide = originalWidth / Screen.width;

        if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone4 || GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone5)
        {
            _panelSize = 180f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPadRetina)
        {
            _panelSize = 230f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPad)
        {
            _panelSize = 115f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6)
        {
            // iPhone6 and iPhone6Plus only print a message, so _panelSize keeps its initial 230.
            print("We do not have this asset yet for iPhone6!");
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6Plus)
        {
            print("We do not have this asset yet for iPhone6+!");
        }
        else
        {
            _panelSize = 230f;
        }

        // A height delta of zero makes the panel's height equal to the span of its anchors.
        panelTransform.sizeDelta = new Vector2(_panelSize, 0f);
        panelTransform.anchoredPosition = new Vector2(_panelSize, 0f);

    }
}
