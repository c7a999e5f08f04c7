// Stand-in for Unity's Application and SceneManager: scene loads (built by the host's registered builders), the page bridge and URLs recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = Scenes.ActiveName };
        }

        internal static void RaiseLoaded(string name, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, mode);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whereas Unity reports the platform the player
            // actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string loadedLevelName
        {
            get { return Scenes.ActiveName; }
        }

        public static void LoadLevel(string name)
        {
            Scenes.Request(name, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            Scenes.Request(name, true);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Scenes.Request(name, false);
        }

        // The page that hosts a web build would run the script; here it is recorded for the host to read.
        public static void ExternalEval(string script)
        {
            Host.ExternalEvals.Add(script);
        }

        public static void OpenURL(string url)
        {
            // Only recorded here for the host to read, whereas Unity opens the URL with the
            // system's default handler.
            Host.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            // Only sets a flag here, while Unity closes the running player.
            Host.QuitRequested = true;
        }
    }

    internal static class Scenes
    {
        internal static string ActiveName = "";
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<string> levelIndex = new List<string>();
        private static readonly List<(string name, bool additive, AsyncOperation op)> pending = new List<(string, bool, AsyncOperation)>();

        internal static void Reset()
        {
            ActiveName = "";
            Builders.Clear();
            pending.Clear();
            SceneManager.Reset();
        }

        internal static AsyncOperation Request(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((name, additive, op));
            return op;
        }

        internal static void ProcessPendingLoad()
        {
            while (pending.Count > 0)
            {
                var load = pending[0];
                pending.RemoveAt(0);
                Load(load.name, load.additive);
                load.op.isDone = true;
            }
        }

        // Unloads the current scene's objects (not those kept with DontDestroyOnLoad), makes the named scene active and builds it.
        internal static void Load(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in PlayerLoop.Objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
                    {
                        PlayerLoop.DestroyNow(go);
                    }
                }
                ActiveName = name;
                Time.levelLoadTime = Time.time;
            }
            Action builder;
            // A name with no registered builder still becomes active and loads empty, whereas
            // Unity logs an error and loads nothing.
            if (Builders.TryGetValue(name, out builder))
            {
                Build(builder);
            }
            if (!levelIndex.Contains(name))
            {
                levelIndex.Add(name);
            }
            // The level number is the order in which names were first loaded, unlike Unity, where
            // it is the scene's index in the build settings.
            int level = levelIndex.IndexOf(name);
            foreach (MonoBehaviour script in PlayerLoop.Scripts.ToArray())
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Messages.Invoke(script, "OnLevelWasLoaded", level);
                }
            }
            SceneManager.RaiseLoaded(name, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        // Objects made by the builder wake together once it is done, as a scene's objects do once the scene is read.
        internal static void Build(Action builder)
        {
            List<GameObject> made = new List<GameObject>();
            PlayerLoop.Loading.Add(made);
            try
            {
                builder();
            }
            finally
            {
                PlayerLoop.Loading.Remove(made);
            }
            foreach (GameObject go in made)
            {
                go.loading = false;
            }
            foreach (GameObject go in made)
            {
                Transform parent = go.transform.parent;
                if (!go.destroyed && (parent == null || !made.Contains(parent.gameObject)) && go.activeInHierarchy)
                {
                    PlayerLoop.Activate(go);
                }
            }
        }
    }
}
