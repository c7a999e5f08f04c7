/*
 * Moves the localization manager to the language after the current one in its language list and
 * wraps to the first entry after the last.
 */
using UnityEngine;

public class ACTION_CycleLanguage : ActionEvent {

	public override void OnEvent ()
	{
		var lm = LocalizationManager.Instance;
		// If the current code is not in the list, index stays 0, so the second entry is picked.
		var index = 0;
		for( int i = 0; i < lm.LanguageAssetPairs.Length; i++ ){
			if( lm.LanguageAssetPairs[i].LanguageCode == lm.LanguageCode ){
				index = i;
				break;
			}
		}

		// Move to the next language.
		index++;
		// With three pairs, index 2 becomes 3 and wraps back to 0.
		if( index >= lm.LanguageAssetPairs.Length ){
			index = 0;
		}

		string setTo = lm.LanguageAssetPairs[index].LanguageCode;

		LocalizationManager.Instance.SetLanguage( setTo );

		Debug.Log( "Langauge set to " + setTo );
	}
}
