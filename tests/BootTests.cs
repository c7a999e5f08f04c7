/*
 * Tests start-up. BuildIntro creates an IntroScene with setup data, an iPhone and an iPad camera
 * area, a positioning object and a canvas for each, both canvases carrying
 * SCR_PersistentSingleton, and stores the component in intro. The first test registers it as the
 * scene "IntroScene" for a WaitSecondsLoad boot object; the second builds it directly on a
 * phone-sized screen.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The first scene's boot object loads the intro, which picks the layout and keeps one canvas across loads.
public class BootTests : WorldTest
{
    private IntroScene intro;

    private void BuildIntro()
    {
        GameObject introObject = new GameObject("Intro");
        intro = introObject.AddComponent<IntroScene>();
        intro.Data = new GameObject("Setup").AddComponent<SetupData>();
        GameObject iPhoneTarget = new GameObject("iPhone Target");
        iPhoneTarget.AddComponent<BoxCollider2D>();
        intro.IPhoneTarget = iPhoneTarget.AddComponent<SCR_CameraTargetArea>();
        GameObject iPadTarget = new GameObject("iPad Target");
        iPadTarget.AddComponent<BoxCollider2D>();
        intro.IPadTarget = iPadTarget.AddComponent<SCR_CameraTargetArea>();
        intro.IPhonePositioning = new GameObject("iPhone Positioning");
        intro.IPadPositioning = new GameObject("iPad Positioning");
        intro.IPhoneCanvas = new GameObject("iPhone Canvas", typeof(SCR_PersistentSingleton));
        intro.IPadCanvas = new GameObject("iPad Canvas", typeof(SCR_PersistentSingleton));
    }

    [Fact]
    public void BootLoadsTheIntroAfterAQuarterSecondWithTheIPadLayoutAndOneKeptCanvas()
    {
        Host.RegisterScene("IntroScene", BuildIntro);
        new GameObject("Boot").AddComponent<WaitSecondsLoad>();

        // The intro must load after 0.2 s but by 0.3 s.
        Host.StepSeconds(0.2f);
        Assert.NotEqual("IntroScene", Application.loadedLevelName);
        Host.StepSeconds(0.1f);
        Assert.Equal("IntroScene", Application.loadedLevelName);

        Assert.True(intro.IPadPositioning.activeSelf);
        Assert.False(intro.IPhonePositioning.activeSelf);
        Assert.Same(intro.IPadTarget, intro.Data.CameraTargetMain);
        Assert.True(intro.IPadCanvas.activeInHierarchy);
        Assert.False(intro.IPhoneCanvas.activeSelf);

        GameObject kept = intro.IPadCanvas;
        // Reloading the scene must keep the first iPad canvas active and leave exactly one
        // SCR_PersistentSingleton.
        Application.LoadLevel("IntroScene");
        Host.Step();
        Assert.True(kept.activeInHierarchy);
        Assert.Single(Object.FindObjectsOfType<SCR_PersistentSingleton>());
    }

    [Fact]
    public void OnAPhoneTheIntroShowsTheIPhoneLayoutAndCanvas()
    {
        FieldInfo kept = typeof(Globals).GetField("iosType", BindingFlags.NonPublic | BindingFlags.Static);
        Host.SetScreen(1136, 640, 326);
        // Globals keeps the device type in the private static iosType; clearing it makes the intro
        // read the 1136×640, 326 dpi screen. The finally clears it again so later tests do not
        // inherit a phone.
        kept.SetValue(null, null);
        try
        {
            Host.Build(BuildIntro);
            Assert.True(intro.IPhonePositioning.activeSelf);
            Assert.Same(intro.IPhoneTarget, intro.Data.CameraTargetMain);
            Assert.True(intro.IPhoneCanvas.activeSelf);
        }
        finally
        {
            kept.SetValue(null, null);
        }
    }
}
