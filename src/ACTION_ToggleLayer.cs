/*
 * Action event that alternately moves a target object and its children onto a named layer and back
 * to the layer the target had at Start. Odd-numbered events apply the named layer, and
 * even-numbered events restore the stored one.
 */
using UnityEngine;

public class ACTION_ToggleLayer : ActionEvent
{
    public string Layer;
    public GameObject Target;

    private bool toggled;
    private int initalLayer;

    public void Start()
    {
        initalLayer = Target.layer;
    }

    private int LayerIndex { get { return LayerMask.NameToLayer(Layer); } }

    public override void OnEvent()
    {
        toggled = !toggled;
        if (toggled == true)
        {
            Target.SetLayerRecursively(LayerIndex);
        }
        else
        {
            Target.SetLayerRecursively(initalLayer);
        }
    }
}
