using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J15 tests waiting to join HudTests: the reveal slider.
public class PendingHudTests : WorldTest
{
    [Fact]
    public void TheRevealSlidersKnobStaysOnItsRailAndWithinItsLimits()
    {
        Host.SetScreen(1024, 768, 132);
        RevealSliderManager reveal = null;
        Host.Build(() =>
        {
            SetupData data = new GameObject("Setup").AddComponent<SetupData>();
            data.CameraTargetMain = Area("Room", Vector2.zero, new Vector2(16f, 12f));
            CameraManager manager = InputCamera().gameObject.AddComponent<CameraManager>();
            manager.Data = data;
            reveal = new GameObject("Reveal").AddComponent<RevealSliderManager>();
            reveal.Data = data;
            reveal.Manager = manager;
            reveal.MasterCamera = manager.GetComponent<Camera>();
            reveal.RevealCameras = new List<RevealScissor>();
            for (int i = 0; i < 2; i++)
            {
                Camera camera = new GameObject("Reveal Camera " + i).AddComponent<Camera>();
                camera.orthographic = true;
                camera.gameObject.AddComponent<SCR_CameraReceiveInput>();
                RevealScissor scissor = camera.gameObject.AddComponent<RevealScissor>();
                scissor.MasterCamera = reveal.MasterCamera;
                reveal.RevealCameras.Add(scissor);
                manager.SlaveCameras.Add(camera);
            }
            new GameObject("Slider Place").AddComponent<SCR_RevealSliderData>().transform.position = new Vector3(0f, -4f, 0f);
        });
        Host.Step(2);
        Transform knob = reveal.SliderElements[0].transform;
        // The game's slider prefab sets useLimits; src/Resources/Prefab_RevealSlider.prefab does not yet, so it is set here until it does.
        knob.GetComponent<SliderJoint2D>().useLimits = true;

        // Pressed on its rail at y -4 and pulled up to the screen's left edge, it slides along the rail and stops at its limit
        // (the room's edge at -8, less the widget's half width).
        Vector2 press = reveal.RevealCameras[0].GetComponent<Camera>().WorldToScreenPoint(new Vector3(-0.5f, -4f, 0f));
        Host.SetMouse(press, true);
        Host.Step();
        for (int i = 1; i <= 20; i++)
        {
            Host.SetMouse(Vector2.Lerp(press, new Vector2(0f, press.y + 80f), i / 20f), true);
            Host.Step();
        }
        Host.Step(30);
        Assert.InRange(knob.position.y, -4.05f, -3.95f);
        Assert.InRange(knob.position.x, -6.65f, -6.55f);
        Host.SetMouse(new Vector2(0f, press.y + 80f), false);
        Host.StepSeconds(1);
        Assert.InRange(knob.position.y, -4.05f, -3.95f);
        Assert.InRange(knob.position.x, -6.65f, -6.55f);
        Assert.Empty(Host.Errors);
    }
}
