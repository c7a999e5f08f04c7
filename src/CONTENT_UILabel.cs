/*
 * Sets the text of a sibling Text or SysFontText whenever the label is enabled. The key is
 * translated into the default language and shaped by ProcessTranslation unless translate is off,
 * and the result is then upper-cased if toUpper is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltevio;

public class CONTENT_UILabel : MonoBehaviour
{
	[Header("Translate")]
	public string Text = string.Empty;
	public bool translate = true;
	
	public bool toUpper;
	
	public void OnEnable()
	{
		Refresh();
	}
	
	public void SetLanguage(string language)
	{
		var sysFontText = GetComponent<SysFontText>();
		if((bool)sysFontText)
		{
			sysFontText.SetLanguage(language);
		}
	}
	
	public void Refresh()
	{
		string text;
		if(translate)
		{
			var language = CONTENT_LanguageCode.inst.DefaultLanguage;
			text = TBTranslationManager.translate(Text, language);
			text = DATA_Dashboard.ProcessTranslation( language, text);
		}
		else
		{
			text = Text;
		}

		if(toUpper)
		{
			text = text.ToUpperInvariant();
		}

		// Both components are written when both exist; a missing one fails Unity's object truth
		// test and is skipped.
		Text textComponent = GetComponent<Text>();
		if((bool)textComponent)
		{
			textComponent.text = text;
		}
		
		SysFontText sysFontText = GetComponent<SysFontText>();
		if((bool)sysFontText)
		{
			sysFontText.Text = text;
		}
	}

	#region Helpers

	public static string ReverseString(string s)
	{
		char[] arr = s.ToCharArray();
		System.Array.Reverse(arr);
		return new string(arr);
	}
	#endregion
}
