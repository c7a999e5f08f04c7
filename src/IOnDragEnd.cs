/*
 * Receives OnDragEnd, with the list of overlapping GameObjects, when a drag ends.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IOnDragEnd
{
    void OnDragEnd(List<GameObject> overlap);
}
