/*
 * Stretches and rotates a sprite so that it forms a line from start toward end. The line grows
 * with t and starts hidden.
 */
using UnityEngine;
using GlobalsExtensions;

[ExecuteInEditMode, RequireComponent(typeof(SpriteRenderer))]
public class LocalizedLabelLine : MonoBehaviour
{
    const float Thickness = 0.1f;
    public void SetLength(float set)
    {
    }

    public void OnEnable()
    {
        GetComponent<SpriteRenderer>().SetAlpha(0.0f);
    }
    
    public void UpdateGraphic(Vector3 start, Vector3 end, float t)
    {
        end.z = start.z;

        Vector3 delta = (end - start).normalized;

        // The length grows with t²; at t = 0.5, a gap of 4 units gives 1.
        float length = (((end - start).magnitude)) * t * t;

        // The sprite stays hidden until the length passes 0.23, the same gap that is trimmed from
        // the start below.
        if (length <= 0.23f)
        {
            GetComponent<SpriteRenderer>().SetAlpha(0);           
        }
        else
        {
            GetComponent<SpriteRenderer>().SetAlpha(1);            
        }

        end = start + delta * length;

        start += delta * 0.23f;
        
        Vector3 line = start - end;

        Vector3 halfwayDistance = (start + end) / 2;

        // Thickness and length are both multiplied by 3.125 before they are used as the scale.
        const float addShadow = 3.125f;

        transform.position = new Vector3(halfwayDistance.x, halfwayDistance.y, start.z);
        transform.localScale = new Vector3(Thickness * addShadow, (start - end).magnitude * (addShadow), 1);
        // The angle is converted from radians to degrees, and the extra 90 degrees turns the
        // sprite's vertical axis onto the line.
        transform.rotation = Quaternion.Euler(0, 0, (Mathf.Atan2(line.y, line.x) / (Mathf.PI * 2)) * 360 + 90);
    }
}
