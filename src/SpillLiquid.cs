/*
 * Pours from a container as it is dragged sideways. Each pan event whose horizontal world delta
 * goes past 2 units tilts the particle emitter to one side, plays it and shrinks the sprite by 0.2
 * on x and y. invert swaps the side the emitter faces for each drag direction. Pouring stops once
 * the sprite's x scale falls below 0.2.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Hit;
using TouchScript.Gestures.Simple;
using System; // EventArgs

public class SpillLiquid : MonoBehaviour {
    public ParticleSystem                       particle;
    public SimplePanGesture                     pan;
    public Transform                            sprite;
    
    public bool invert;
    
    void Start()
    {
        if (!pan) 
        {
            // Falls back to the pan gesture on this object when none is assigned.
            pan = GetComponent<SimplePanGesture>();
            if(pan == null) return;
        }
    }
    
    void OnEnable()
    {
        // The handler is attached in OnEnable and removed in OnDisable, so it runs only while
        // enabled. Removal with a new delegate works because delegates to the same method on the
        // same instance compare equal.
        if (!pan) pan = GetComponent<SimplePanGesture>();
        pan.Panned += new EventHandler<System.EventArgs>(HandlePanned);
    }

    void OnDisable()
    {
        pan.Panned -= new EventHandler<System.EventArgs>(HandlePanned);
    }
    
    void HandlePanned(object sender, System.EventArgs e)
    {
        if (!invert)
        {
            // Deltas from -2 to 2 do nothing, so slow drags never pour.
            if (pan.WorldDeltaPosition.x > 2)
            {
                if (sprite.localScale.x >= 0.2f)
                {                   
                    // Only the z component of the stored quaternion is overwritten; +0.7 here and
                    // -0.7 in the other branch tilt the emitter to opposite sides.
                    particle.transform.rotation = new Quaternion(particle.transform.rotation.x, particle.transform.rotation.y, 0.7f, particle.transform.rotation.w);
                    
                    particle.Play();
                    
                    // From scale 1, the sprite empties after about five qualifying events: 0.8,
                    // 0.6, 0.4, 0.2, then roughly 0, with float rounding deciding whether the last
                    // step passes.
                    sprite.localScale = new Vector3(sprite.localScale.x - 0.2f, sprite.localScale.y - 0.2f, sprite.localScale.z);
                }
                
            }
            else if (pan.WorldDeltaPosition.x < -2)
            {
            
                if (sprite.localScale.x >= 0.2f)
                {
                    particle.transform.rotation = new Quaternion(particle.transform.rotation.x, particle.transform.rotation.y, -0.7f, particle.transform.rotation.w);
                    particle.Play();
                    
                    sprite.localScale = new Vector3(sprite.localScale.x - 0.2f, sprite.localScale.y - 0.2f, sprite.localScale.z);
                }
                
            }
        }
        else
        {
            // This mirrors the branch above with the z signs swapped.
            if (pan.WorldDeltaPosition.x > 2)
            {
                if (sprite.localScale.x >= 0.2f)
                {
                    particle.transform.rotation = new Quaternion(particle.transform.rotation.x, particle.transform.rotation.y, -0.7f, particle.transform.rotation.w);

                    particle.Play();
                    
                    sprite.localScale = new Vector3(sprite.localScale.x - 0.2f, sprite.localScale.y - 0.2f, sprite.localScale.z);
                }
                
            }
            else if (pan.WorldDeltaPosition.x < -2)
            {
            
                if (sprite.localScale.x >= 0.2f)
                {
                    particle.transform.rotation = new Quaternion(particle.transform.rotation.x, particle.transform.rotation.y, 0.7f, particle.transform.rotation.w);
                    particle.Play();
                    
                    sprite.localScale = new Vector3(sprite.localScale.x - 0.2f, sprite.localScale.y - 0.2f, sprite.localScale.z);
                }
                
            }
        } 
    }
}
