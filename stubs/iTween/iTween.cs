// Stand-in for the iTween tweening library: each tween call adds an iTween component to the target that moves, turns, scales or
// fades it over "time" seconds (after "delay") with the named ease, in world space or, with "islocal", local space, and sends
// "onstart"/"onupdate"/"oncomplete" with their "...params" to their "...target" (the tweened object by default). "looptype"
// "loop" or "pingPong" repeats it until stopped. A new tween of the same kind on an object stops the older one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two of iTween's ease names are declared in this stub; the library's enum lists many
    /// more, such as easeInOutSine and easeOutBounce.
    /// </summary>
    public enum EaseType
    {
        easeInExpo,
        linear
    }

    private enum Kind
    {
        MoveTo,
        MoveBy,
        RotateTo,
        RotateBy,
        ScaleTo,
        FadeTo
    }

    private Kind kind;
    private Hashtable args;
    private string tweenName;
    private float duration = 1f;
    private float delayLeft;
    private string ease = "easeOutExpo";
    private string loopType = "none";
    private bool isLocal;
    private bool tweenStarted;
    private bool stopped;
    private bool reverse;
    private float runningTime;
    private Vector3 from;
    private Vector3 to;
    // For the "by" tweens: the part of the amount already applied.
    private Vector3 applied;
    private readonly List<KeyValuePair<Renderer, float>> fadeFrom = new List<KeyValuePair<Renderer, float>>();
    private float fadeTo;

    // Builds a table from alternating keys and values, as the tween calls take it.
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveTo);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveBy);
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), Kind.MoveBy);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateTo);
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateBy);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ScaleTo);
    }

    // Fades the renderers of the object and, unless "includechildren" is false, of its children.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.FadeTo);
    }

    // Stops every tween in the scene.
    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
        {
            tween.Dispose();
        }
    }

    // Stops the object's tweens.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    // Stops the tweens given that "name".
    public static void StopByName(string name)
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
        {
            if (tween.tweenName == name)
            {
                tween.Dispose();
            }
        }
    }

    private static void Launch(GameObject target, Hashtable raw, Kind kind)
    {
        // Keys are read without regard to case ("easeType" and "easetype" alike).
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry entry in raw)
        {
            args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (!old.stopped && old.kind == kind)
            {
                old.Dispose();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.tweenName = args.ContainsKey("name") ? (string)args["name"] : null;
        // Only "time" sets the length in this stub and a "speed" key is ignored, whereas iTween
        // can work the duration out from "speed" instead of "time".
        tween.duration = Number(args, "time", 1f);
        tween.delayLeft = Number(args, "delay", 0f);
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("easetype"))
        {
            tween.ease = args["easetype"].ToString();
        }
        if (args.ContainsKey("looptype"))
        {
            tween.loopType = args["looptype"].ToString();
        }
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    private void Update()
    {
        if (stopped)
        {
            return;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            if (delayLeft > 0f)
            {
                return;
            }
        }
        if (!tweenStarted)
        {
            tweenStarted = true;
            Begin();
            CallBack("onstart");
            if (stopped)
            {
                return;
            }
        }
        runningTime += Time.deltaTime;
        // The frames' summed steps may fall a hair short of the time; that much counts as done.
        float percentage = duration > 0f ? Mathf.Clamp01(runningTime / duration) : 1f;
        if (percentage > 0.9999f)
        {
            percentage = 1f;
        }
        Apply(reverse ? 1f - percentage : percentage);
        CallBack("onupdate");
        if (percentage < 1f || stopped)
        {
            return;
        }
        if (loopType.Equals("loop", StringComparison.OrdinalIgnoreCase))
        {
            runningTime = 0f;
            applied = Vector3.zero;
            Begin();
        }
        else if (loopType.Equals("pingPong", StringComparison.OrdinalIgnoreCase))
        {
            runningTime = 0f;
            reverse = !reverse;
        }
        else
        {
            Dispose();
        }
        CallBack("oncomplete");
    }

    // Takes the start values and works out the end ones.
    private void Begin()
    {
        Transform t = transform;
        switch (kind)
        {
            case Kind.MoveTo:
                from = isLocal ? t.localPosition : t.position;
                to = Target("position", from, target => isLocal ? target.localPosition : target.position);
                break;
            case Kind.MoveBy:
                from = Vector3.zero;
                to = Target("amount", Vector3.zero, null);
                break;
            case Kind.RotateTo:
                from = isLocal ? t.localRotation.eulerAngles : t.eulerAngles;
                to = Target("rotation", from, target => isLocal ? target.localRotation.eulerAngles : target.eulerAngles);
                // Each angle turns the short way round.
                to = new Vector3(ShortWay(from.x, to.x), ShortWay(from.y, to.y), ShortWay(from.z, to.z));
                break;
            case Kind.RotateBy:
                from = Vector3.zero;
                to = Target("amount", Vector3.zero, null) * 360f;
                break;
            case Kind.ScaleTo:
                from = t.localScale;
                to = Target("scale", from, target => target.localScale);
                break;
            case Kind.FadeTo:
                fadeFrom.Clear();
                bool children = !args.ContainsKey("includechildren") || (bool)args["includechildren"];
                foreach (Renderer r in children ? GetComponentsInChildren<Renderer>() : GetComponents<Renderer>())
                {
                    fadeFrom.Add(new KeyValuePair<Renderer, float>(r, Alpha(r)));
                }
                fadeTo = Number(args, "alpha", Number(args, "amount", 0f));
                break;
        }
    }

    // The angle equal to "to" that lies nearest "from".
    private static float ShortWay(float from, float to)
    {
        float turn = (to - from) % 360f;
        if (turn > 180f)
        {
            turn -= 360f;
        }
        else if (turn < -180f)
        {
            turn += 360f;
        }
        return from + turn;
    }

    // The end value: a Vector3 or Transform under the key, else the start value with "x", "y" and "z" put in.
    private Vector3 Target(string key, Vector3 start, Func<Transform, Vector3> ofTransform)
    {
        Vector3 end = start;
        if (args.ContainsKey(key))
        {
            object value = args[key];
            Transform target = value as Transform;
            end = target != null && ofTransform != null ? ofTransform(target) : (Vector3)value;
        }
        end.x = Number(args, "x", end.x);
        end.y = Number(args, "y", end.y);
        end.z = Number(args, "z", end.z);
        return end;
    }

    private void Apply(float percentage)
    {
        Vector3 value = percentage >= 1f ? to : percentage <= 0f ? from : new Vector3(
            Ease(from.x, to.x, percentage), Ease(from.y, to.y, percentage), Ease(from.z, to.z, percentage));
        Transform t = transform;
        switch (kind)
        {
            case Kind.MoveTo:
                if (isLocal)
                {
                    t.localPosition = value;
                }
                else
                {
                    t.position = value;
                }
                break;
            case Kind.MoveBy:
                t.Translate(value - applied, Space.Self);
                applied = value;
                break;
            case Kind.RotateTo:
                if (isLocal)
                {
                    t.localRotation = Quaternion.Euler(value);
                }
                else
                {
                    t.rotation = Quaternion.Euler(value);
                }
                break;
            case Kind.RotateBy:
                t.Rotate(value - applied, Space.Self);
                applied = value;
                break;
            case Kind.ScaleTo:
                t.localScale = value;
                break;
            case Kind.FadeTo:
                foreach (KeyValuePair<Renderer, float> faded in fadeFrom)
                {
                    if (faded.Key != null)
                    {
                        SetAlpha(faded.Key, percentage >= 1f ? fadeTo : Ease(faded.Value, fadeTo, percentage));
                    }
                }
                break;
        }
    }

    private static float Alpha(Renderer r)
    {
        SpriteRenderer sprite = r as SpriteRenderer;
        if (sprite != null)
        {
            return sprite.color.a;
        }
        return r.material != null ? r.material.color.a : 1f;
    }

    private static void SetAlpha(Renderer r, float alpha)
    {
        SpriteRenderer sprite = r as SpriteRenderer;
        if (sprite != null)
        {
            Color c = sprite.color;
            c.a = alpha;
            sprite.color = c;
        }
        else if (r.material != null)
        {
            Color c = r.material.color;
            c.a = alpha;
            r.material.color = c;
        }
    }

    // The eases the game names; iTween's default is easeOutExpo.
    private float Ease(float start, float end, float t)
    {
        float range = end - start;
        switch (ease)
        {
            case "linear":
                return start + range * t;
            case "easeInExpo":
                return start + range * Mathf.Pow(2f, 10f * (t - 1f));
            case "easeInSine":
                return start + range - range * Mathf.Cos(t * Mathf.PI / 2f);
            case "easeOutBounce":
                return start + range * Bounce(t);
            case "easeInBounce":
                return start + range - range * Bounce(1f - t);
            // Any ease name not matched above, including curves iTween defines such as
            // easeInOutQuad or spring, falls back to easeOutExpo in this stub, whereas iTween runs
            // the named curve.
            default:
                return start + range * (1f - Mathf.Pow(2f, -10f * t));
        }
    }

    private static float Bounce(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    // Sends the callback named under the key, with its "...params", to its "...target" or the tweened object.
    private void CallBack(string key)
    {
        if (!args.ContainsKey(key))
        {
            return;
        }
        GameObject target = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
        object parameters = args.ContainsKey(key + "params") ? args[key + "params"] : null;
        if (target != null)
        {
            target.SendMessage((string)args[key], parameters, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Dispose()
    {
        if (!stopped)
        {
            stopped = true;
            Destroy(this);
        }
    }
}
