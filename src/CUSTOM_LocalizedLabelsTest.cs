/*
 * Logs a fixed set of language codes before and after LocalizationManager filters them, for
 * comparison in the console.
 */
using UnityEngine;

public class CUSTOM_LocalizedLabelsTest : MonoBehaviour {

	public void Awake()
	{
		// The mix includes mixed case, empty, whitespace and null entries for the filter to
		// handle.
		string[] languageCodes = {"en", "you should not see me", "fr", "JA", "zh-Hans", string.Empty, " ", null};


		print( "inital codes" );
		languageCodes.ForEach(a => print(a));

		var result = LocalizationManager.Instance.FilterLangaugeCodes(languageCodes);
		print( "filtered Codes" );
		result.ForEach(a => print(a));

		
	}
}
