/*
 * Holds a BorderSide set through SetBorderSide. In Awake it moves its object and all children to
 * the Border layer.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SCR_Border : MonoBehaviour
{
    private BorderSide borderSide;

    public SCR_Border()
    {

    }

    public BorderSide BorderSide
    {
        get
        {
            return borderSide;
        }
    }

    public void SetBorderSide(BorderSide side)
    {
        borderSide = side;
    }

    public void Awake()
    {
        gameObject.SetLayerRecursively(LayerMask.NameToLayer("Border"));
    }
}
