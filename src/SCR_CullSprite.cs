/*
 * Each frame enables the renderer by comparing its forward direction with the main camera's. With
 * CullFacing off, the sprite shows only when the dot product is 0 or more; with CullFacing on, it
 * shows only when the dot product is below 0.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SCR_CullSprite : MonoBehaviour
{
    public bool CullFacing;

    public void LateUpdate()
    {
        if (Vector3.Dot(transform.forward, Camera.main.transform.forward) < 0f)
        {
            GetComponent<Renderer>().enabled = CullFacing ? true : false;
        }
        else
        {
            GetComponent<Renderer>().enabled = CullFacing ? false : true;
        }
    }
}
