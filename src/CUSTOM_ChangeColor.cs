/*
 * After each scene load, picks the scene observers whose name prefix appears in the loaded scene's
 * name. Each match is registered and replaces the previously registered colored object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CUSTOM_ChangeColor : MonoBehaviour
{
    public List<CUSTOM_ColoredObject> coloredObjects = new List<CUSTOM_ColoredObject>();
	private const int _COLOR_ARRAY_SIZE = 0;
    
	public CUSTOM_ColorButton colorButton;
    public Color defaultSceneColor;
    public CUSTOM_ColoredObject[] sceneObserver;
    private int _currentIndex;
    private Color _currentColor;


    /// <summary>
    /// Unity calls this after a level loads.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
		string currentScene = Application.loadedLevelName;
        foreach (var obj in sceneObserver)
        {

            // For a UnityEngine.Object, ToString gives "name (Type)", so an object named
            // "Kitchen_Lamp" yields "Kitchen" here, matched against the scene name.
            if (currentScene.Contains(obj.ToString().Split('_')[0]))
            {
				// The last entry is unregistered before each new match is added. Starting from an
				// empty list it holds at most one object, and with several matches the last one
				// wins.
				if (coloredObjects.Count > 0)
                {
                    
                    coloredObjects[coloredObjects.Count - 1].RemoveSelf();
                    coloredObjects.RemoveAt(coloredObjects.Count - 1);
               
                }
				obj.RegisterSelf(); 
                coloredObjects.Add(obj);
			}
		
        }
    }
}
