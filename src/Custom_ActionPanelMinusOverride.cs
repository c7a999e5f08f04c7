/*
 * At Start, adds an ACTION_LoadScene component to every object in Minus.
 */
using System.Collections.Generic;
using UnityEngine;

public class Custom_ActionPanelMinusOverride : MonoBehaviour
{
    public List<GameObject> Minus;

    void Start()
    {
        this.Minus.ForEach(a => a.AddComponent<ACTION_LoadScene>());
    }
}
