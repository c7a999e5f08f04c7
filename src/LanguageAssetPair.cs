/*
 * A serializable pair linking a language code with its translation text asset.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageAssetPair
{
    public string LanguageCode;
    public TextAsset TextAsset;
}
