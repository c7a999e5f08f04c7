using UnityEngine;

public abstract class UserInput : MonoBehaviour                                                                
{
    public float time { get; private set; }
    
    public abstract Vector2 deltaPosition { get; } // Gets the movement difference since last frame
    public abstract float deltaTime { get; } // Gets the elapsed amount of time since last frame.

    public abstract int fingerId { get; }
    
    public abstract TouchPhase phase { get; }
    public abstract Vector2 position { get; }
    public abstract Vector2 rawPosition { get; }
    
    public abstract int tapCount { get; }

    /// <summary>
    /// Don't forget to base.LateUpdate();
    /// </summary>
    public virtual void LateUpdate()
    {
        time += deltaTime;
    }
}
