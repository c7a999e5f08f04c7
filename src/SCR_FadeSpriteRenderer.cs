/*
 * Each frame eases the sprite's alpha 5% of the way toward TargetAlpha and snaps it within 0.001
 * of 0 or 1, writing only on change.
 */
using UnityEngine;
using GlobalsExtensions;
[RequireComponent(typeof(SpriteRenderer))]
public class SCR_FadeSpriteRenderer : MonoBehaviour
{
    public float TargetAlpha = 1f;

    public void Update()
    {
        var renderer = GetComponent<SpriteRenderer>();
        var newAlpha = Mathf.Lerp(renderer.color.a, TargetAlpha, 0.05f);

        // For example, going from 0 toward 1 gives 0.05 and then 0.0975, and the value is snapped
        // to 1 once it passes 0.999.
        if (newAlpha < 0.001f)
        {
            newAlpha = 0f;
        }
        else if(newAlpha > 0.999f)
        {
            newAlpha = 1f;
        }

        if (renderer.color.a != newAlpha)
        {
            renderer.SetAlpha(newAlpha);
        }
    }
}
