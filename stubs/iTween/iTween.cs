// Stand-in for the iTween tweening library: Hash builds the argument table; the tween calls start nothing yet.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInExpo,
        linear
    }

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
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
    }

    public static void Stop()
    {
    }

    public static void Stop(GameObject target)
    {
    }

    public static void StopByName(string name)
    {
    }
}
