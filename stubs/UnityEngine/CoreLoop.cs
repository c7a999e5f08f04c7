// Stand-in for Unity's player loop: lifecycle messages, frames and fixed steps, coroutines, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, FixedUpdate, EndOfFrame, Other }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Wait waiting;
        internal float resumeAt;
        internal Func<bool> until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(Wait phase)
        {
            if (done)
            {
                return false;
            }
            switch (waiting)
            {
                case Wait.Seconds:
                    return phase == Wait.Frame && Time.time >= resumeAt - 1e-5f;
                case Wait.Other:
                    return phase == Wait.Frame && until();
                default:
                    return waiting == phase;
            }
        }

        // Runs the routine to its next yield.
        internal void Advance(Wait? phase)
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                SetWait(current);
                return;
            }
        }

        private void SetWait(object current)
        {
            until = null;
            if (current is WaitForSeconds seconds)
            {
                waiting = Wait.Seconds;
                resumeAt = Time.time + seconds.seconds;
            }
            else if (current is WaitForFixedUpdate)
            {
                waiting = Wait.FixedUpdate;
            }
            else if (current is WaitForEndOfFrame)
            {
                waiting = Wait.EndOfFrame;
            }
            else if (current is Coroutine other)
            {
                waiting = Wait.Other;
                until = () => other.done;
            }
            else if (current is AsyncOperation operation)
            {
                waiting = Wait.Other;
                until = () => operation.isDone;
            }
            else
            {
                waiting = Wait.Frame;
            }
        }
    }

    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
        internal static bool BuildingAsset;
        internal static readonly List<List<GameObject>> Loading = new List<List<GameObject>>();
        private static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        internal static void Reset()
        {
            Objects.Clear();
            Scripts.Clear();
            destroyQueue.Clear();
            awakenedEngine.Clear();
            Loading.Clear();
            BuildingAsset = false;
        }

        private static readonly HashSet<Component> awakenedEngine = new HashSet<Component>();

        // Awake (and OnEnable when enabled) for a component that joins an active object.
        internal static void Wake(Component c)
        {
            MonoBehaviour script = c as MonoBehaviour;
            if (script == null)
            {
                if (awakenedEngine.Add(c))
                {
                    c.EngineAwake();
                }
                return;
            }
            if (!script.awakened)
            {
                script.awakened = true;
                Scripts.Add(script);
                Messages.Invoke(script, "Awake");
            }
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
            {
                Messages.Invoke(script, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && !script.destroyed && script.awakened)
                {
                    if (script.enabled)
                    {
                        Messages.Invoke(script, "OnDisable");
                    }
                    script.StopAllCoroutines();
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                bool active = go.activeInHierarchy;
                // As in Unity, the object's components stay reachable from each other's OnDestroy.
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c, active, false);
                }
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                Objects.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.components.Remove(component);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active, bool mark = true)
        {
            MonoBehaviour script = c as MonoBehaviour;
            if (script != null)
            {
                if (active && script.enabled && script.awakened)
                {
                    Messages.Invoke(script, "OnDisable");
                }
                script.StopAllCoroutines();
                if (script.awakened)
                {
                    Messages.Invoke(script, "OnDestroy");
                }
                Scripts.Remove(script);
            }
            else
            {
                c.EngineOnDestroy();
                awakenedEngine.Remove(c);
            }
            if (mark)
            {
                c.destroyed = true;
            }
        }

        private static bool Runs(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour script in Scripts.ToArray())
            {
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Messages.Invoke(script, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts.ToArray())
            {
                if (script.started && Runs(script))
                {
                    Messages.Invoke(script, message);
                }
            }
        }

        private static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (MonoBehaviour script in Scripts.ToArray())
            {
                foreach (Coroutine co in script.coroutines.ToArray())
                {
                    if (!script.destroyed && script.gameObject.activeInHierarchy && co.Ready(phase))
                    {
                        co.Advance(phase);
                    }
                }
            }
        }

        private static void ProcessDestroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.at <= Time.time + 1e-5f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }
        }

        // The player's pause and quit messages go to every script on an active object, enabled or not.
        internal static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour script in Scripts.ToArray())
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Messages.Invoke(script, message, arg);
                }
            }
        }

        // The player quits: OnApplicationQuit, then every script is disabled, then every object destroyed.
        internal static void Quit()
        {
            Host.QuitRequested = false;
            SendToAll("OnApplicationQuit", null);
            foreach (MonoBehaviour script in Scripts.ToArray())
            {
                if (Runs(script))
                {
                    script.enabled = false;
                }
            }
            foreach (GameObject root in Objects.Where(go => go.transform.parent == null).ToArray())
            {
                DestroyNow(root);
            }
            destroyQueue.Clear();
        }

        // Rendering: each enabled camera in depth order tells its scripts OnPreRender; nothing is drawn.
        private static void PreRender()
        {
            foreach (Camera camera in Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.depth))
            {
                foreach (MonoBehaviour script in camera.GetComponents<MonoBehaviour>())
                {
                    if (script.started && Runs(script))
                    {
                        Messages.Invoke(script, "OnPreRender");
                    }
                }
            }
        }

        // One frame: fixed steps, Update, coroutines, LateUpdate, rendering, end of frame, destruction, scene loads, a quit.
        internal static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            StartPending();
            // Because every frame is a fixed 0.02 s scaled by timeScale, the default settings give
            // exactly one fixed step per frame. At timeScale 0.5, time reaches 0.01 after the
            // first frame and 0.02 after the second, so a step runs every other frame. At
            // timeScale 2, two steps run each frame. In Unity the count varies with the real frame
            // time.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                Time.inFixedStep = false;
            }
            StartPending();
            Broadcast("Update");
            ResumeCoroutines(Coroutine.Wait.Frame);
            // As in Unity, a script added during Update starts before its first LateUpdate, in the same frame.
            StartPending();
            Broadcast("LateUpdate");
            PreRender();
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            // Queued destroys happen here, after OnPreRender and the end-of-frame coroutines;
            // Unity carries out a pending Destroy after the Update loop but before rendering.
            ProcessDestroys();
            Scenes.ProcessPendingLoad();
            if (Host.QuitRequested)
            {
                Quit();
            }
        }
    }
}
