/*
 * An end dot that pops in: Awake records its base scale, OnEnable makes it transparent, and
 * UpdateGraphic sets alpha and scale from t.
 */
using UnityEngine;
using GlobalsExtensions;

[ExecuteInEditMode, RequireComponent(typeof(SpriteRenderer))]
public class LocalizedLabelDot : MonoBehaviour
{
    private Vector3 scale;

    public void Awake()
    {
        scale = transform.localScale;
    }
    
    public void OnEnable()
    {
        GetComponent<SpriteRenderer>().SetAlpha(0.0f);
    }

    public void UpdateGraphic(float t)
    {
        GetComponent<SpriteRenderer>().SetAlpha(t);

        // The alpha set from t is overwritten here by x, which reaches 1 at t = 1/3; at x = 0.5
        // the scale factor is 0.5 + 1 = 1.5, and it settles at 1.
        float x = Mathf.Clamp01(t * 3f);
        x *= x;
        GetComponent<SpriteRenderer>().SetAlpha(x);
        
        float scale = x;
        scale += Mathf.Sin(x*Mathf.PI) * 1f;
        transform.localScale = new Vector3(this.scale.x * scale, this.scale.y * scale, this.scale.z);
    }
}
