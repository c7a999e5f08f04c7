// The start: does the host's part that Unity's player does (screen, first scene, a room's objects, a tap) and prints each step.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // Reset is given a folder under the system temp path, where the host keeps its prefs for
        // this run.
        Host.Reset(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "homes-example-prefs"));
        Host.SetScreen(2048, 1536, 264);
        Console.WriteLine("Screen: " + Screen.width + "x" + Screen.height + " at " + Screen.dpi + " dpi");

        // The boot object is the only scripted object in the first scene; the loop below steps
        // frames until IntroScene is loaded.
        new GameObject("Boot").AddComponent<WaitSecondsLoad>();
        Console.WriteLine("First scene: the boot object wakes");
        int frames = 0;
        // The 100-frame cap ends the wait even if IntroScene never loads, and the next line then
        // prints whatever scene is active.
        while (Application.loadedLevelName != "IntroScene" && frames < 100)
        {
            Host.Step();
            frames++;
        }
        Console.WriteLine("\"" + Application.loadedLevelName + "\" became active after " + Time.time.ToString("0.00") + " s");

        GameObject lamp = null;
        GameObject glow = null;
        Host.Build(() =>
        {
            GameObject cameraObject = new GameObject("Main Camera");
            cameraObject.tag = "MainCamera";
            cameraObject.transform.position = new Vector3(0, 0, -10);
            Camera camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 5;
            // InputManager looks only through cameras registered with AddCamera by this component;
            // without it the tap below would hit nothing.
            cameraObject.AddComponent<SCR_CameraReceiveInput>();

            new GameObject("InputManager").AddComponent<InputManager>();

            lamp = new GameObject("Lamp");
            lamp.transform.position = new Vector3(2, 1, 0);
            // The collider is what InputManager's point query finds under the tap.
            lamp.AddComponent<BoxCollider2D>();
            lamp.AddComponent<TRIGGER_OnClick>();
            glow = new GameObject("Glow");
            glow.transform.SetParent(lamp.transform, false);
            // Glow starts inactive, so a working toggle shows up as activeSelf turning true.
            glow.SetActive(false);
            lamp.AddComponent<ACTION_Toggle>().Target = glow;
        });
        // Two frames run after Build before the state is read or the tap is made.
        Host.Step(2);
        Console.WriteLine("Room: a camera that receives input, the InputManager, and a lamp with a tap trigger and a toggle action");
        Console.WriteLine("Lamp's glow active: " + glow.activeSelf);

        // Projecting the lamp's world position gives the screen pixel over its collider.
        Vector2 tap = Camera.main.WorldToScreenPoint(lamp.transform.position);
        Console.WriteLine("Click at screen " + tap);
        // Press in one frame and release in the next at the same point: zero movement, which is
        // inside the 20 px click threshold.
        Host.SetMouse(tap, true);
        Host.Step();
        Host.SetMouse(tap, false);
        Host.Step();
        Console.WriteLine("Lamp's glow active: " + glow.activeSelf + (glow.activeSelf ? " (the tap trigger ran the toggle action)" : " (nothing happened)"));
        // The exit code is 0 when the glow came on and 1 otherwise.
        return glow.activeSelf ? 0 : 1;
    }
}
