/*
 * Holds per-language SVG title assets and a bar colour. GetAsset returns the first asset whose
 * name ends with the language code, ignoring case, or null if none match.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class DATA_TitleAnimation
{
	public Color BarColor = new Color(59, 179, 241, 255) / 255f;
	public SVGImporter.SVGAsset[] Title;
	public SVGImporter.SVGAsset[] NoOfLeft;
	public SVGImporter.SVGAsset[] NoOfRight;
	public SVGImporter.SVGAsset[] Series;
	public SVGImporter.SVGAsset   Number;

	public SVGImporter.SVGAsset GetAsset(SVGImporter.SVGAsset[] assets, string languageCode)
	{
		foreach (SVGImporter.SVGAsset asset in assets) 
		{
			if(asset.name.EndsWith(languageCode, true, CultureInfo.InvariantCulture))
				return asset;
		}

		return null;
	}
}
