/*
 * Reveals a SimpleLineRenderer, found on Animate, from its start while an end graphic pops in.
 * AnimationTick derives the line's StartOffset and EndOffset and the end graphic's alpha and scale
 * from t. Starting a run shows both objects, and finishing in Off hides them.
 */
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_ToggleLineRenderer : InterruptibleToggleAnim
{
    const float PinSize = 0.2f;
    public GameObject EndGraphic;

    public SimpleLineRenderer Line
    {
        get
        {
            return Animate.GetComponent<SimpleLineRenderer>();
        }
    }

	public void Start()
	{
	}
	
    protected override bool IsEasingEnabled()
    {
        // Easing is useless here, its handled manually
        return false;
    }

    public override void AnimationTick(float t)
    {
        if(Line.Start == null || Line.End == null) return;

        float length = (Line.Start.position - Line.End.position).magnitude;
        // Cubic ease: at t = 0.5, StartOffset = 1 - 0.125 = 0.875, and it reaches 0 at t = 1.
        Line.StartOffset = 1 - t*t*t;

        // u is the share of the line covered by the pin; for example, a length of 2 gives 0.2 / 2
        // = 0.1.
        float u = PinSize/length;
        // s reaches 1 at t = 1/3 and is then squared, so the end graphic finishes appearing in the
        // first third of the animation.
        float s = Mathf.Clamp01(t*3);
        s = s * s;
        foreach(SpriteRenderer r in EndGraphic.GetComponentsInChildren<SpriteRenderer>())
        {
            r.SetAlpha(s);
        }

        float scale = s;
        // The sine term adds an overshoot that returns to zero: at s = 0.5 the scale is 0.5 + 1 =
        // 1.5, and at s = 1 it settles at 1.
        scale += Mathf.Sin(s*Mathf.PI)*1;
        EndGraphic.transform.localScale = new Vector3(scale, scale, 1);

        // Keeping EndOffset at or below 1 - StartOffset stops the two offsets from crossing; at t
        // = 0, StartOffset is 1, so EndOffset is 0.
        u = Mathf.Clamp(u, 0, 1-Line.StartOffset);
		Line.EndOffset = u;
    }

    protected override void OnAnimationStart()
    {
        Line.gameObject.SetActive(true);
        EndGraphic.SetActive(true);
    }

    protected override void OnAnimationFinish()
    {
        if (State == ToggleState.Off)
        {
            Line.gameObject.SetActive(false);
            EndGraphic.SetActive(false);
        }
    }
}
