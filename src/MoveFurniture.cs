/*
 * Logs the object's viewport position at start. In the editor, it also draws a gizmo line from the
 * object to the midpoint of the viewport's left edge, one unit from the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoveFurniture : MonoBehaviour
{
    float _targetAspect;
    float _currentAspect;

    Gizmos gizmo;
    void Start()
    {
        _targetAspect = 1.3333334f;
        _currentAspect = (float)Screen.width / (float)Screen.height;



        Vector3 viewPoint = Camera.main.WorldToViewportPoint(transform.position);

        print("world location: " + viewPoint.ToString("F4"));

    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine (transform.position, Camera.main.ViewportToWorldPoint (new Vector3(0,0.5f,1f)));
    }
}
