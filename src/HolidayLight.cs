/*
 * Animates a string of HolidayLightBlub bulbs. FixedUpdate advances a timer at a random rate and
 * switches each bulb on or off according to the current pattern, and each bulb fades its glow and
 * colour toward the state it was given. Awake picks a random pattern from the first three values,
 * and each event steps to the next of those three.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class HolidayLight : ActionEvent
{
    private float runRate = 1.0f;
    public HolidayLightPattern LightPattern = HolidayLightPattern.ChaseSingle;
    private float time = 0.0f;

    public List<HolidayLightBlub> Lights;

    public void Awake() {
        this.GetComponent<LineRenderer>().sortingLayerName = "Foreground Interior";
        // The rate ranges from 0.64 to 0.8 timer units per second, so strings drift out of step,
        // and one chase cycle takes about 1.25 to 1.56 seconds.
        this.runRate = UnityEngine.Random.Range(0.8f, 1.0f) * 0.8f;
        // Integer Random.Range excludes 3, so only pattern values 0, 1 and 2 are chosen.
        this.LightPattern = (HolidayLightPattern)UnityEngine.Random.Range(0, 3);
    }

    public void FixedUpdate() {
        this.time += Time.fixedDeltaTime * this.runRate;
        // One step more than there are bulbs gives each cycle a step that matches no bulb: with 5
        // bulbs, index runs from 0 to 5, and step 5 lights none in the single chase.
        int cycleLength = this.Lights.Count + 1;
        int index = Mathf.FloorToInt(time * cycleLength % cycleLength);

        switch (LightPattern) {
            case HolidayLightPattern.ChaseSingle:
                for (int i = 0; i < this.Lights.Count; i ++) {
                    this.Lights[i].SetState(i == index);
                }
                break;
            case HolidayLightPattern.ChaseMultiple:
                for (int i = 0; i < this.Lights.Count; i++) {
                    // Large distances wrap around the ends: with 5 bulbs (cycleLength 6) and index
                    // 0, bulbs 0, 1, 2 and 4 are lit.
                    int dist = Mathf.Abs(i - index);
                    this.Lights[i].SetState(dist < 3 || dist > cycleLength - 3);
                }
                break;
            case HolidayLightPattern.Twinkle:
                // This pattern and the next reset the timer every half unit and change bulbs only
                // then.
                if (this.time > 0.5f) {
                    this.time = 0.0f;
                    for (int i = 0; i < this.Lights.Count; i++) {
                        this.Lights[i].SetState(UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f);
                    }
                }
                break;
            case HolidayLightPattern.AllOn:
                if (this.time > 0.5f) {
                    this.time = 0.0f;
                    for (int i = 0; i < this.Lights.Count; i++) {
                        this.Lights[i].SetState(true);
                    }
                }
                break;
            default:
                break;
        }

    }

    public override void OnEvent() {
        // Cycles through 0, 1, 2 and back to 0, matching the range Awake chooses from.
        LightPattern = (HolidayLightPattern)(((int)LightPattern + 1) % 3);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(this.transform.position + new Vector3(-4.0f, 0, 0), this.transform.position + new Vector3(4.0f, 0, 0));

        Gizmos.color = Color.white;
    }


}

public class HolidayLightBlub : MonoBehaviour
{
    public SpriteRenderer Bulb;
    public SpriteRenderer Glow;
    private bool targetState;
    private Vector2 initialScale;
    private float t = 0.0f;
    private bool isAnimating = false;
    private int currentState = -1;

    public void Awake() {
        this.initialScale = this.Glow.transform.localScale;
    }

    /// <summary>
    /// Called every fixed step, it only records the target and wakes Update.
    /// </summary>
    public void SetState(bool state) {
        targetState = state;
        this.isAnimating = true;
    }

    public void Update() {
        if (this.isAnimating) {

            // currentState is the direction, +1 rising or -1 falling, and it changes only when t
            // passes 0 or 1, so a ramp in progress finishes before the new target takes over. At 5
            // per second, a full fade takes 0.2 s.
            t += Time.deltaTime * 5.0f * currentState;
            if (t > 1.0f || t < 0.0f) {
                t = Mathf.Clamp01(t);
                currentState = targetState ? 1 : -1;
                this.isAnimating = false;
            }

            // Quadratic ease: the glow alpha is t squared, and the bulb tint moves from (0.8, 0.8,
            // 0.7) when off to white when on.
            float tEase = t * t;
            this.Glow.color = new Color(1.0f, 1.0f, 1.0f, tEase);
            this.Bulb.color = new Color(0.8f + tEase * 0.2f, 0.8f + tEase * 0.2f, 0.7f + t * 0.3f, 1.0f);
            // The factor stays at 1 up to t = 0.5, peaks at 1.22 times the glow scale at t = 0.75,
            // and returns to 1 at t = 1.
            float tBounce = Mathf.Clamp01((t * 2.0f) - 1.0f);
            tBounce = 1.0f + Mathf.Sin(tBounce * Mathf.PI) * 0.22f;
            this.Glow.transform.localScale = new Vector3(initialScale.x * tBounce, initialScale.y * tBounce, 1.0f);
        }
    }
}
