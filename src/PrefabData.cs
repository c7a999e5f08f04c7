/*
 * Base for components that, in Awake, load a named prefab from Resources and instantiate it as a
 * child at their own position and rotation. Subclasses supply the name and can skip instantiation
 * by overriding IsInstantiatePrefab.
 */
using UnityEngine;

public abstract class PrefabData : MonoBehaviour
{
    [HideInInspector]
    public GameObject Instance;

    public abstract string GetPrefabName();

    public virtual bool IsInstantiatePrefab()
    {
        return true;
    }

    public virtual void Awake()
    {
        if (IsInstantiatePrefab())
        {
            Instance = InstantiatePrefab(GetPrefabName(), transform);
        }
    }

    public static GameObject InstantiatePrefab(string prefabName, Transform parent = null)
    {
        // With no parent, the instance is placed at the world origin with no rotation.
        var position = parent == null ? Vector3.zero : parent.position;
        var rotation = parent == null ? Quaternion.identity : parent.rotation;
        
        var prefab = Resources.Load(prefabName);
        var instance = Instantiate(prefab, position, rotation) as GameObject;
        instance.transform.parent = parent;
        return instance;
    }
}
