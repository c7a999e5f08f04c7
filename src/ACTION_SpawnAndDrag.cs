using UnityEngine;

// [Attach: Child of ActionPanelElement]
// This script waits for an event, and when the event is activated, it creates a copy of another object, activates it,
// and focuses on it. It's the way most of our part were created.
public class ACTION_SpawnAndDrag : ActionEvent
{
    public GameObject Spawn;
    internal SpawnGameObject SpawnOverride = null;
    internal delegate GameObject SpawnGameObject();

    public override void OnEvent()
    {
        GameObject spawn = this.SpawnOverride == null ? this.Spawn : this.SpawnOverride();

        GameObject g = GameObject.Instantiate(spawn);
        g.name = spawn.name;
        Vector2 screen = InputManager.Instance.InputPosition;
        Vector2 world = Camera.main.ScreenToWorldPoint(screen);
        g.transform.position = new Vector3(world.x, world.y, g.transform.position.z);

        var inGameObject = g.GetComponent<SCR_InGameObject>();
        if (inGameObject != null)
        {
            inGameObject.DragResize(0.01f);
            InputManager.Instance.SimulateOnPress(inGameObject, screen, CameraType.Game, true);
        }
        else
        {
            Debug.LogWarning("When creating an object of ActionPanelElement, it must be an InGameObject to have drag functionality.");
        }
    }
}
