/*
 * In Awake, adds the components that make this object breakable: a physics-collision trigger whose
 * minimum force scales with BreakThreshold, a spawner for BrokenPrefab that inherits velocity, and
 * either a destroy action or a deactivate action on this object.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class SCR_Breakable : MonoBehaviour {

    [Header("Prefab for the broken version of this object")]
    public GameObject BrokenPrefab;

    [Header("Large values are harder to break, small values easier")]
    public float BreakThreshold = 1f;

    [Tooltip("If true this gameobject is destroyed when broken, otherwise it will just be disabled")]
    public bool DestroyOnBreak = true;

    private TRIGGER_OnPhysicsCollision collideTrigger;

    public void Awake()
    {
        this.collideTrigger = this.gameObject.AddComponent<TRIGGER_OnPhysicsCollision>();

        UpdateCollideTrigger();

        var spawn = this.gameObject.AddComponent<ACTION_SpawnPrefab>();
        spawn.InheritVelocity = true;
        spawn.Spawn = this.BrokenPrefab;

        if (DestroyOnBreak)
        {
            var destroy = this.gameObject.AddComponent<ACTION_Destroy>();
            destroy.Target = this.gameObject;
        }
        else
        {
            var disable = this.gameObject.AddComponent<ACTION_SetActive>();
            disable.Target = this.gameObject;
            disable.Active = false;
        }
    }

    private void UpdateCollideTrigger()
    {
        // Uses 13 per threshold unit, so a threshold of 1 needs force 13 and a threshold of 2
        // needs 26.
        this.collideTrigger.MinimumForce = 13f * this.BreakThreshold;
    }
}
