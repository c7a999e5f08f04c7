/*
 * Holds a page's front and back textures by name, so they can be loaded from Resources and
 * released again. The first Initialize or Load records the names of any assigned textures and
 * drops the references. After that, Load reloads both textures by name, and Unload drops them and
 * triggers unused-asset unloading and a garbage collection.
 */
using System;
using UnityEngine;


/* 
 * Utility class for storing data for loading and unloading book pages to and from memory.
 */
[Serializable]
public class BookPageData
{
    public Texture2D Front;
    public Texture2D Back;
    string FrontName;
    string BackName;
    bool isInitialized = false;

    public void Initialize()
    {
        if (!isInitialized)
        {
            isInitialized = true;
            if (Front != null) FrontName = Front.name;
            if (Back != null) BackName = Back.name;
            Front = null;
            Back = null;
        }
    }

    public void Load()
    {
        Initialize();
        Front = Resources.Load(FrontName) as Texture2D;
        Back = Resources.Load(BackName) as Texture2D;
    }

    public void Unload()
    {
        Front = null;
        Back = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
