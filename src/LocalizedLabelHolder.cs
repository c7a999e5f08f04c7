/*
 * Holds references to a label prefab's parts: the text and shadow, the line, the dot, the hang
 * area and their holders.
 */
using UnityEngine;

public class LocalizedLabelHolder : MonoBehaviour
{
    public GameObject TextHolder;
    public SysFontText Text;
    public SysFontText Shadow;

    public GameObject GraphicsHolder;
    public LocalizedLabelLine Line;
    public LocalizedLabelDot Dot;

    public SCR_HangableArea HangArea;
}
