/*
 * A spawn action whose prefab is chosen by SetLentil, SetCharcoal or SetGrain before it spawns.
 */
using UnityEngine;

public class CUSTOM_SpawnSpilled : ACTION_SpawnPrefab
{
    public GameObject lentil;
    public GameObject charcoal;
    public GameObject grain;
    public void SetLentil()
    {
        Spawn = lentil;
    }

    public void SetCharcoal()
    {
        Spawn = charcoal;
    }

    public void SetGrain()
    {
        Spawn = grain;
    }
}
