// The host's side of the engine stand-in: what Unity's player does around the scripts (frames, input, scenes, pause and quit,
// a fresh world).
// Only the example and the tests call it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> ExternalEvals = new List<string>();
        internal static readonly List<string> OpenedUrls = new List<string>();
        internal static bool QuitRequested;

        // A fresh world: no objects, scenes or builders, time and input at zero, PlayerPrefs in the given folder.
        public static void Reset(string prefsFolder = null)
        {
            foreach (GameObject go in PlayerLoop.Objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            PlayerLoop.Reset();
            Scenes.Reset();
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            SetScreen(1024, 768, 132f);
            Random.Reset(0);
            Physics2D.Reset();
            PlainState.Reset();
            global::Amplitude.Reset();
            PlayerPrefs.Folder = prefsFolder;
            Logs.Clear();
            Errors.Clear();
            ExternalEvals.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                PlayerLoop.Frame();
            }
        }

        public static void StepSeconds(float seconds)
        {
            Step((int)System.Math.Ceiling(seconds / Time.FrameStep - 1e-4f));
        }

        // The player is sent to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            PlayerLoop.SendToAll("OnApplicationPause", paused);
        }

        // The player quits, as Application.Quit does at the end of its frame.
        public static void Quit()
        {
            PlayerLoop.Quit();
        }

        // The scene's content, made when a scene of that name loads, as the scene file would hold it.
        public static void RegisterScene(string name, Action build)
        {
            Scenes.Builders[name] = build;
        }

        // Makes objects that wake together once the call is done, as a loaded scene's objects do.
        public static void Build(Action build)
        {
            Scenes.Build(build);
        }

        public static void LoadScene(string name)
        {
            Scenes.Load(name, false);
        }

        public static void SetMouse(Vector2 screenPosition, bool leftDown)
        {
            Input.pendingMouse = screenPosition;
            Input.pendingButton = leftDown;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.pendingTouches = touches;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                Input.pendingKeys.Add(key);
            }
            else
            {
                Input.pendingKeys.Remove(key);
            }
        }

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }
    }
}
