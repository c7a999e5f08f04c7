// Stand-in for Unity's message dispatch: finds a script's method by name, as SendMessage and the player loop do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The method named so on the script's own class first, then its bases; with the argument when one is given and the method takes one.
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo zero = null;
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == 0 && zero == null)
                    {
                        zero = m;
                    }
                    else if (count == 1 && one == null)
                    {
                        one = m;
                    }
                }
                found = argCount == 1 ? one ?? zero : zero ?? one;
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls the message; an exception thrown by the script is logged and the caller goes on, as in Unity.
        internal static object Call(MonoBehaviour script, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(script.GetType(), name, hasArg ? 1 : 0);
            if (m == null)
            {
                return null;
            }
            object[] args;
            ParameterInfo[] parameters = m.GetParameters();
            if (parameters.Length == 0)
            {
                args = null;
            }
            else if (arg == null || parameters[0].ParameterType.IsInstanceOfType(arg))
            {
                args = new[] { arg ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
            }
            else
            {
                Debug.LogError("Failed to call function " + name + " of class " + script.GetType().Name + ": wrong argument type " + arg.GetType().Name);
                return null;
            }
            try
            {
                return m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // A loop message: a method that returns IEnumerator runs as a coroutine.
        internal static void Invoke(MonoBehaviour script, string name)
        {
            if (Find(script.GetType(), name, 0) == null)
            {
                return;
            }
            // Any loop message that returns IEnumerator runs as a coroutine here. Unity does this
            // for Start and some event messages, but not for Update, LateUpdate or FixedUpdate.
            IEnumerator routine = Call(script, name, null, false) as IEnumerator;
            if (routine != null && script.gameObject.activeInHierarchy)
            {
                script.StartCoroutine(routine);
            }
        }

        internal static void Invoke(MonoBehaviour script, string name, object arg)
        {
            if (Find(script.GetType(), name, 1) == null)
            {
                return;
            }
            IEnumerator routine = Call(script, name, arg, true) as IEnumerator;
            if (routine != null && script.gameObject.activeInHierarchy)
            {
                script.StartCoroutine(routine);
            }
        }

        private static bool SendTo(GameObject go, string name, object arg, bool hasArg)
        {
            bool received = false;
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script == null || script.destroyed || Find(script.GetType(), name, hasArg ? 1 : 0) == null)
                {
                    continue;
                }
                received = true;
                IEnumerator routine = Call(script, name, arg, hasArg) as IEnumerator;
                if (routine != null)
                {
                    script.StartCoroutine(routine);
                }
            }
            return received;
        }

        private static void Require(bool received, string name, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Send(GameObject go, string name, object arg, SendMessageOptions options, bool hasArg)
        {
            Require(SendTo(go, name, arg, hasArg), name, options);
        }

        internal static void Broadcast(GameObject go, string name, object arg, SendMessageOptions options, bool hasArg)
        {
            bool received = false;
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject target in all)
            {
                received |= SendTo(target, name, arg, hasArg);
            }
            Require(received, name, options);
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }
    }
}
