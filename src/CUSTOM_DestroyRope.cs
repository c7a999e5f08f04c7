/*
 * When the event fires, destroys every object in the rope's prefabs list, last first, then sets
 * startTP and resets index to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUSTOM_DestroyRope : ActionEvent
{
    public RopeLegacy destroyObject;
    private List<GameObject> destroyList;

    private void Start()
    {
        // This is the same list instance the rope holds, so removals here empty the rope's list
        // too.
        destroyList = destroyObject.prefabs;
    }

    public override void OnEvent()
    {
        for (int i = destroyList.Count - 1; i >= 0; i--)
        {
            Destroy(destroyList[i]);
            destroyList.RemoveAt(i);
            destroyObject.startTP = true;
            destroyObject.index = 0;
        }
    }
}
