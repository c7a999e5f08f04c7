/*
 * Supplies, through GetSnapshotData, the list of GameObjects that make up a snapshot.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ISnapshotData
{
    List<GameObject> GetSnapshotData();
}
