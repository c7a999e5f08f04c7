/*
 * Drives the intro title. On Awake it fills the SVG renderers with language-specific graphics from
 * the dashboard's title data, re-centres some of them and tints the color targets. Its Start
 * coroutine holds the animator on the intro's first frame for several frames before letting it
 * run, and only then sets Started.
 */
using UnityEngine;
using System.Collections;
using SVGImporter;

public class CONTENT_TitleAnimation : MonoBehaviour
{
	public SVGRenderer Title;
	public SVGRenderer NoOfLeft;
	public SVGRenderer NoOfRight;
	public SVGRenderer Series;
	public SVGRenderer Number;

	public SpriteRenderer[] ColorTargets;

	public DATA_Dashboard dataDashboard;

	/// <summary>
	/// Reads through dataDashboard on every access, so that field must be assigned.
	/// </summary>
	public DATA_TitleAnimation TitleAnimation { get { return dataDashboard.TitleAnimation; } }

	public bool Started = false;

	public void Awake()
	{
		UpdateGraphic();
	}

	public IEnumerator Start()
	{
		// Normalized time 0 with speed 0 freezes the first frame; the seven end-of-frame waits set
		// how many frames it is held.
		GetComponent<Animator> ().Play( "Intro Title Animation", -1, 0);
		GetComponent<Animator> ().speed = 0;
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		GetComponent<Animator> ().Play( "Intro Title Animation");
		GetComponent<Animator> ().speed =  1;
		Started = true;
	}

	public void UpdateGraphic()
	{
		string language = CONTENT_LanguageCode.inst.DefaultLanguage;
		
		// Only the title falls back to the "en" graphic; the other localized pieces take whatever
		// GetAsset returns, null included, and Number is the same for every language.
		var title = TitleAnimation.GetAsset (TitleAnimation.Title, language);
		if( title == null)
		{
			title  = TitleAnimation.GetAsset (TitleAnimation.Title, "en");
		}
		Title.vectorGraphics = title;
		NoOfLeft.vectorGraphics = TitleAnimation.GetAsset (TitleAnimation.NoOfLeft, language);
		NoOfRight.vectorGraphics = TitleAnimation.GetAsset (TitleAnimation.NoOfRight, language);
		Series.vectorGraphics = TitleAnimation.GetAsset (TitleAnimation.Series, language);
		Number.vectorGraphics = TitleAnimation.Number;

		var title_pos = Title.transform.localPosition;
		var series_pos = Series.transform.localPosition;
		var number_pos = Number.transform.localPosition;

		// Title, series and number are moved to x = 0; NoOfLeft and NoOfRight keep their
		// positions.
		title_pos.x = 0;
		series_pos.x = 0;
		number_pos.x = 0;
		
		Title.transform.localPosition = title_pos;
		Series.transform.localPosition = series_pos;
		Number.transform.localPosition = number_pos;

		foreach( SpriteRenderer target in ColorTargets)
		{
			target.color = TitleAnimation.BarColor;
		}
	}
}
