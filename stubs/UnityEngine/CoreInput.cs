// Stand-in for Unity's Time, Input, Touch and Screen: set by the host (Host), read by the scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 0.02f;
        private static float frameTime;
        private static float frameDelta;
        internal static bool inFixedStep;
        internal static float levelLoadTime;
        // Counts every frame ever stepped (never reset), so a frame is known by its number across worlds.
        internal static long frameNumber;

        public static float fixedDeltaTime { get; set; } = FrameStep;
        public static float fixedTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float time
        {
            get { return inFixedStep ? fixedTime : frameTime; }
        }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : frameDelta; }
        }

        public static float smoothDeltaTime
        {
            get { return frameDelta; }
        }

        public static float timeSinceLevelLoad
        {
            get { return frameTime - levelLoadTime; }
        }

        internal static void Reset()
        {
            frameTime = 0;
            frameDelta = 0;
            fixedTime = 0;
            levelLoadTime = 0;
            inFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = FrameStep;
        }

        internal static void BeginFrame()
        {
            // Every frame advances exactly 0.02 s times timeScale, so timeScale 0.5 gives 0.01.
            // Unity uses the real time since the last frame, capped by maximumDeltaTime, which
            // nothing reads here.
            frameDelta = FrameStep * timeScale;
            frameTime += frameDelta;
            frameNumber++;
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Space = 32,
        C = 99,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304
    }

    public enum DeviceOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public static class Input
    {
        internal static Vector2 pendingMouse;
        internal static bool pendingButton;
        private static Vector2 mouse;
        private static bool button;
        private static bool buttonDown;
        private static bool buttonUp;
        internal static Touch[] pendingTouches = new Touch[0];
        private static Touch[] currentTouches = new Touch[0];
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Vector2 mouseDelta;

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static Vector3 acceleration { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.LandscapeLeft;

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
        }

        public static bool GetMouseButton(int index)
        {
            // Only the left button (0) is tracked; Unity also reports buttons 1 and 2.
            return index == 0 && button;
        }

        public static bool GetMouseButtonDown(int index)
        {
            return index == 0 && buttonDown;
        }

        public static bool GetMouseButtonUp(int index)
        {
            return index == 0 && buttonUp;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            // Only "space" is recognised, and any other name gives false; Unity accepts every key
            // name and throws ArgumentException for an unknown one.
            return name == "space" && GetKeyDown(KeyCode.Space);
        }

        public static float GetAxis(string axisName)
        {
            // A value comes only for "Mouse X", and only while the left button is held: a 40-pixel
            // move gives 2. Unity reads any configured axis whether or not a button is down, and
            // throws for an undefined one.
            return axisName == "Mouse X" && button ? mouseDelta.x / 20f : 0f;
        }

        internal static void Reset()
        {
            pendingMouse = mouse = mouseDelta = Vector2.zero;
            pendingButton = button = buttonDown = buttonUp = false;
            pendingTouches = currentTouches = new Touch[0];
            pendingKeys.Clear();
            keys.Clear();
            keysDown.Clear();
            simulateMouseWithTouches = true;
        }

        // What the host set since the last frame becomes this frame's input.
        internal static void BeginFrame()
        {
            mouseDelta = pendingMouse - mouse;
            mouse = pendingMouse;
            buttonDown = pendingButton && !button;
            buttonUp = !pendingButton && button;
            button = pendingButton;
            // The stand-in fills in what a device reports beside the position: the move since the finger's last frame and the frame's time.
            Touch[] previous = currentTouches;
            currentTouches = (Touch[])pendingTouches.Clone();
            for (int i = 0; i < currentTouches.Length; i++)
            {
                Touch t = currentTouches[i];
                t.deltaPosition = Vector2.zero;
                foreach (Touch before in previous)
                {
                    if (before.fingerId == t.fingerId && t.phase != TouchPhase.Began)
                    {
                        t.deltaPosition = t.position - before.position;
                    }
                }
                t.deltaTime = Time.smoothDeltaTime;
                t.rawPosition = t.position;
                t.tapCount = Mathf.Max(t.tapCount, 1);
                currentTouches[i] = t;
            }
            List<Touch> next = new List<Touch>();
            foreach (Touch t in pendingTouches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch held = t;
                held.phase = TouchPhase.Stationary;
                next.Add(held);
            }
            pendingTouches = next.ToArray();
            keysDown.Clear();
            foreach (KeyCode key in pendingKeys)
            {
                if (!keys.Contains(key))
                {
                    keysDown.Add(key);
                }
            }
            keys.Clear();
            keys.UnionWith(pendingKeys);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static float dpi { get; internal set; } = 132f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        /// <summary>
        /// The fullscreen flag is ignored here, unlike Unity, which also switches the fullscreen
        /// mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
