/*
 * Fills the attached UI text once at start with the device language ID, language, region, currency
 * code and currency symbol.
 */
using UnityEngine;

public class PreciseLocaleText : MonoBehaviour {

	// Use this for initialization
	void Start () {

		this.GetComponent<UnityEngine.UI.Text> ().text = string.Format ("LANGUAGE ID: {0} \nLANGUAGE: {1} \n REGION: {2} \n CURRENCY CODE: {3} \n CURRENCY SYMBOL: {4}", PreciseLocale.GetLanguageID (), PreciseLocale.GetLanguage (), PreciseLocale.GetRegion (), PreciseLocale.GetCurrencyCode (), PreciseLocale.GetCurrencySymbol ());
	}
}
