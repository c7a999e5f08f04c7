/*
 * Tints the sprite with the dashboard colour, read as comma-separated 0–255 red, green and blue
 * values, so "255,0,0" gives opaque red.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SCR_DashboardColor : MonoBehaviour {

    private void Start() {
        var msg = External.DashboardGetColor();
        var arr = msg.Split(',');
        var color = new Color(int.Parse(arr[0]) / 255f, int.Parse(arr[1]) / 255f, int.Parse(arr[2]) / 255f);

        GetComponent<SpriteRenderer>().color = color;
    }
}
