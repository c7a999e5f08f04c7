using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test begins from a fresh world of the engine stand-in, with PlayerPrefs in a folder of its own.
// The helpers below make what a room scene holds for input and do what a player's finger does.
public abstract class WorldTest : IDisposable
{
    protected readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "homes-tests-" + Guid.NewGuid().ToString("N"));

    protected WorldTest()
    {
        Host.Reset(PrefsFolder);
    }

    public virtual void Dispose()
    {
        if (Directory.Exists(PrefsFolder))
        {
            Directory.Delete(PrefsFolder, true);
        }
    }

    // The main camera that receives input (orthographic, looking at the origin) and the InputManager.
    protected static Camera InputCamera(float orthographicSize = 5f)
    {
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = orthographicSize;
        cameraObject.AddComponent<SCR_CameraReceiveInput>();
        new GameObject("InputManager").AddComponent<InputManager>();
        return camera;
    }

    // A camera target area of the given centre and size (a scaled unit box).
    protected static SCR_CameraTargetArea Area(string name, Vector2 center, Vector2 size)
    {
        GameObject area = new GameObject(name);
        area.transform.position = center;
        area.transform.localScale = new Vector3(size.x, size.y, 1f);
        area.AddComponent<BoxCollider2D>();
        return area.AddComponent<SCR_CameraTargetArea>();
    }

    // The AudioManager that colliding SCR_InGameObjects report to, with its two sources.
    protected static AudioManager Audio()
    {
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.GenericCollision = audio.gameObject.AddComponent<AudioSource>();
        audio.CustomCollision = audio.gameObject.AddComponent<AudioSource>();
        return audio;
    }

    protected static Vector2 ScreenPoint(Vector2 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }

    // A press and release with the mouse at a world point, a frame each.
    protected static void Tap(Vector2 world)
    {
        Vector2 at = ScreenPoint(world);
        Host.SetMouse(at, true);
        Host.Step();
        Host.SetMouse(at, false);
        Host.Step();
    }

    // A press at one world point, moved to another over the given frames, and (unless told not to) released there.
    protected static void Drag(Vector2 from, Vector2 to, int steps = 20, bool release = true)
    {
        Host.SetMouse(ScreenPoint(from), true);
        Host.Step();
        for (int i = 1; i <= steps; i++)
        {
            Host.SetMouse(ScreenPoint(Vector2.Lerp(from, to, (float)i / steps)), true);
            Host.Step();
        }
        if (release)
        {
            Host.SetMouse(ScreenPoint(to), false);
            Host.Step();
        }
    }

    // A screen-space overlay canvas at the origin (so its children's positions are screen pixels) and the EventSystem.
    protected static Canvas Overlay(string name = "Canvas")
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Canvas canvas = new GameObject(name, typeof(RectTransform)).AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        return canvas;
    }

    // A 60 px square button with its image at a point of its parent, its onClick wired to the given call as the scene held it.
    protected static Button UiButton(Transform parent, string name, Vector2 at, UnityAction onClick = null)
    {
        GameObject element = new GameObject(name, typeof(RectTransform), typeof(Image));
        element.transform.SetParent(parent, false);
        element.transform.localPosition = at;
        ((RectTransform)element.transform).sizeDelta = new Vector2(60f, 60f);
        Button button = element.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    // A mouse press and release on a UI element where it is on the screen now, a frame each.
    protected static void PressUi(Component element)
    {
        Vector2 at = element.transform.position;
        Host.SetMouse(at, true);
        Host.Step();
        Host.SetMouse(at, false);
        Host.Step();
    }
}
