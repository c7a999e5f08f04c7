/*
 * Removes itself as soon as its object is disabled, and invokes Callback whenever it is destroyed.
 */
using System;
using UnityEngine;

public class DestroyCallback : MonoBehaviour
{
    public Action Callback;
    internal bool IsDestroying;
    
    public void OnDisable()
    {
        if(!IsDestroying)
        {
            IsDestroying = true;
            Destroy(this);
        }
    }
    
    public void OnDestroy()
    {
        // Callback must be assigned before destruction.
        Callback();
    }
}
