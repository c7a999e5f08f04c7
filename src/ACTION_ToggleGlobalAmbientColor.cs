/*
 * Action event that switches the scene's ambient light between a day colour and a night colour.
 * Each event flips the choice, and Update eases the light toward the chosen colour every frame.
 */
using UnityEngine;

public class ACTION_ToggleGlobalAmbientColor : ActionEvent
{
    public Color DayColor = new Color(1f, 1f, 1f, 1f);
    public Color NightColor = new Color(0.2f, 0.2f, 0.2f, 1f);
    public bool SetOnStart = true;

    private bool isDay = true;
    private Color CurrentColor;
    private Color TargetColor { get { return isDay ? DayColor : NightColor; } }

    public void Start()
    {
        if (SetOnStart) RenderSettings.ambientLight = DayColor;
        CurrentColor = TargetColor;
    }

    public void Update()
    {
        float colorDifference = Mathf.Abs(CurrentColor.r - TargetColor.r) + Mathf.Abs(CurrentColor.g - TargetColor.g) + Mathf.Abs(CurrentColor.b - TargetColor.b) + Mathf.Abs(CurrentColor.a - TargetColor.a);

        // Easing stops once the summed gap across the four channels drops below this small
        // threshold, so ambientLight is not rewritten every frame forever.
        if (colorDifference > 1f / 4080f)
        {
            // Each frame moves 15% of the remaining gap. For example, going from white toward the
            // 0.2 grey, the red channel goes from 1 to 0.88 on the first frame.
            CurrentColor = Color.Lerp(CurrentColor, TargetColor, 0.15f);
            RenderSettings.ambientLight = CurrentColor;
        }
    }

    public override void OnEvent()
    {
        isDay = !isDay;
    }
}
