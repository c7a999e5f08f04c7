/*
 * Inspector links for one language row: code, toggle and label.
 */
using UnityEngine;


using UnityEngine.UI;
public class CONTENT_LanguageItem : MonoBehaviour {

	public string languageCode;
	public Toggle Toggle;
	public CONTENT_UILabel labels;
}
