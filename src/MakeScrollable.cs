/*
 * On iPhone4 and iPhone5 device types, Awake adds 300 to the height of the scroll view's content
 * rect; other devices keep the size set in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeScrollable : MonoBehaviour {
    public RectTransform contentRect; //In the editor, drag and drop the scrollView's content component

    void Awake()
    {
        if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone4 || GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone5)
        {
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, contentRect.sizeDelta.y + 300f);
        }
    }
}
