/*
 * At Start, spawns the blanket prefab as a child and hands its BlanketController the texture, the
 * sorting settings and GetPoint, which maps integer grid coordinates to world points.
 */
using UnityEngine;

public class SCR_Blanket : MonoBehaviour
{
    private const string HangingCordPrefabName = "Prefab_Blanket";
    
    public Vector2 Size = new Vector2(1, 1);
    public Texture Texture;

    public string SortingLayer;
    public int OrderInLayer;

    public float Skew = 0.0f;
    public float Perspective = 0f;

    private void Start()
    {
        var blanket = Instantiate(Resources.Load(HangingCordPrefabName)) as GameObject;
        blanket.transform.localPosition = Vector3.zero;
        blanket.transform.SetParent(transform, false);
        blanket.GetComponentInChildren<BlanketController>().Initialize(Texture, GetPoint, SortingLayer, OrderInLayer);
    }

    private Vector3 GetPoint(int x, int y)
    {
        // With Size (2,2), Skew 0 and Perspective 0, point (1,1) maps to local (1,1). With Skew
        // 0.5, x becomes 2·(1 + 0.5)·0.5 = 1.5. Perspective widens x further as y·x grows.
        return transform.TransformPoint(new Vector3(Size.x * (x + y * Skew + y * x * Perspective) * 0.5f, Size.y * y * 0.5f));
    }
}
