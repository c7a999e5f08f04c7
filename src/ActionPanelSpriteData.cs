/*
 * Serializable pair of an item number and its sprite.
 */
using UnityEngine;

[System.Serializable]
public class ActionPanelSpriteData
{
    public int ItemNumber;
    public Sprite Sprite;
}
