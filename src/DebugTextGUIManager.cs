/*
 * Shows aspect-ratio values in two GUIText fields through static methods that write to the last
 * instance whose Start has run.
 */
using UnityEngine;

public class DebugTextGUIManager : MonoBehaviour {

  public GUIText originalAr;
  public GUIText newAr;

  private static DebugTextGUIManager guiInstance = null;

	// Use this for initialization
	void Start () {

	  guiInstance = this;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// guiInstance stays null until some instance's Start has run, so calls made before then throw.
  /// </summary>
  public static void SetAspectOld(float aspect)
  {
    guiInstance.originalAr.text = string.Format("Original aspect ratio: {0}", aspect);
  }

  public static void SetAspectNew(float aspect)
  {
    guiInstance.newAr.text = string.Format("New aspect ratio: {0}", aspect);
  }
}
