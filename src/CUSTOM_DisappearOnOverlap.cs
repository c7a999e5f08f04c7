/*
 * On Start, limits the overlap trigger to AreaName and adds two components to its own object: a
 * spawn action for the prefab loaded by PrefabName from Resources, and a destroy action aimed at
 * itself. Overlaps reach the base handling only while this object's name contains Dragged.
 */
using UnityEngine;

public class CUSTOM_DisappearOnOverlap : TRIGGER_OnOverlapPhysicsStart
{
    public string AreaName = "ChimneyArea";
    public string PrefabName = "CFXM_MagicPoof";

    public void Start()
    {
        FilterByName = AreaName;
        var SpawnPrefabAction = this.gameObject.AddComponent<ACTION_SpawnPrefab>();
        // Resources.Load needs the prefab under a Resources folder, and the as cast yields null if
        // the loaded asset is not a GameObject.
        SpawnPrefabAction.Spawn = Resources.Load(PrefabName) as GameObject;
        var DestroyAction = this.gameObject.AddComponent<ACTION_Destroy>();
        DestroyAction.Target = this.gameObject;
    }
    public override void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
    {
        if(this.name.Contains("Dragged"))
        {
            base.OnPhysicsOverlapStart(overlapObject);
        }

    }
}
