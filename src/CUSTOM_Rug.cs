/*
 * Spawns the rug prefab under this object and hands its BlanketController the texture, the sorting
 * settings and GetPoint, which maps grid indices to world space.
 */
using UnityEngine;

public class CUSTOM_Rug : MonoBehaviour
{
    private const string HangingCordPrefabName = "Prefab_Rug";

    public Texture Texture;
    public string SortingLayer;
    public int OrderInLayer;
    public Vector2 Size = new Vector2(1, 1);
    public float Skew;
    public float Perspective;

    void Start()
    {
        GameObject hangingcord = Instantiate(Resources.Load(HangingCordPrefabName)) as GameObject;
        hangingcord.transform.localPosition = Vector3.zero;
        hangingcord.transform.SetParent(transform, false);
        hangingcord.GetComponentInChildren<BlanketController>().Initialize(Texture, GetPoint, SortingLayer, OrderInLayer);
    }

    Vector3 GetPoint(int x, int y)
    {
        // x is scaled by Size.x/2 and shifted by y*Skew and y*x*Perspective. For example, Size
        // (1,1), Skew 0.2 and Perspective 0 map point (1,1) to local (0.6, 0.5).
        return transform.TransformPoint(new Vector3(Size.x * (x + y * Skew + y * x * Perspective) * 0.5f, Size.y * y * 0.5f));
    }
}
