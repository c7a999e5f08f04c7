/*
 * Maps a colour name to a fixed Color using exact, case-sensitive matches, and any other name,
 * including null, returns white. "blue" and "teal" return the same value, and "eraser" also gives
 * white, so callers such as UpdateColor tell the eraser apart by its name, not its colour.
 */
using UnityEngine;
using System.Collections.Generic; // Needed for lists

public static class StringToColor
{
    public static Color GetColorFromString(string colorString)
    {
        Color color = new Color(1,1,1);

        //CASE Switch Statement
        switch (colorString)
        {
            case "red":
                color = new Color(1.0f, 0.0f, 0.0f);
                break;

            case "blue":
                color = new Color(0.4f, 1f, 0.95f);
                break;

            case "teal":
                color = new Color(0.4f, 1f, 0.95f);
                break;

            case "yellow":
                color = new Color(1.0f, 1.0f, 0f);
                break;

            case "orange":
                color = new Color(0.96f, 0.56f, 0.11f);
                break;

            case "pink":
                color = new Color(1f, 0.48f, 0.67f);
                break;

            case "green":
                color = new Color(0.62f, 0.84f, 0.56f);
                break;

            case "eraser":
                color = new Color(1.0f, 1.0f, 1.0f);
                break;

            default:

                break;
        }

        return color;
    }
}
