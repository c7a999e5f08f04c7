/*
 * Cycles a shared color through a fixed palette and pushes it to registered observers. The current
 * color is kept on the dashboard as an "r,g,b" string and mapped back to a palette index on Awake,
 * on level load and when the manager asks. ChangeColor applies the color at that index, advances
 * the index and saves the color. Observers get the current color when they register or are
 * removed, and after every change.
 */
using UnityEngine;
using System.Collections;

using TouchScript;
using TouchScript.Gestures;

public class CUSTOM_ColorButton : MonoBehaviour, IColorSubject {
	/// <summary>
	/// Holds IColorObserver instances; the list is built in Awake, so registering before Awake has
	/// run fails.
	/// </summary>
	public ArrayList observers;
	public int indexStart;
	public Color _newColor;

	/// <summary>
	/// Points at the next palette entry to apply, not at the color shown now.
	/// </summary>
	private int _currentIndex = 0;
	char delimiterChar = ',';

	private Color[] _allColors = new Color[]{
		new Color(243f / 255f, 161f / 255f, 0f / 255f), 	// orange1
		new Color(30f / 255f, 193f / 255f, 214f / 255f), 	// blue1
		new Color(253f / 255f, 61f / 255f, 86f / 255f), 		// red1
		new Color(43f / 255f, 136f / 255f, 205f / 255f), 	// blue2

		new Color(99f / 255f, 112f / 255f, 102f / 255f), 	// blue-grey3
		new Color(241f / 255f, 93f / 255f, 66f / 255f), 		// orange 3
		new Color(112f / 255f, 152f / 255f, 60f / 255f), 	// green2
		new Color(96f / 255f, 79f / 255f, 153f / 255f), 		// purple

		new Color(185f / 255f, 0f / 255f, 117f / 255f), 		// purple red
		new Color(177f / 255f, 186f / 255f, 29f / 255f), 	// Green yellow
		new Color(242f / 255f, 113f / 255f, 120f / 255f), 	// red pink
		new Color(0f / 255f, 164f / 255f, 172f / 255f), 		// teal

		new Color(153f / 255f, 212f / 255f, 180f / 255f), 	// light-green
		new Color(231f / 255f, 64f / 255f, 126f / 255f), 	// pink

		new Color(163f / 255f, 175f / 255f, 165f / 255f), 	//green-grey

		new Color(235f / 255f, 56f / 255f, 43f / 255f),	//new red2
		new Color(255f / 255f, 127f / 255f, 0f / 255f),	//new orange
		new Color(40f / 255f, 105f / 255f, 149f / 255f),	//new blue3
		new Color(237f / 255f, 199f / 255f, 0f / 255f),	//new yellow
		new Color(156f / 255f, 102f / 255f, 56f / 255f),	//new brown
		new Color(211f / 255f, 25f / 255f, 32f / 255f),	//new dark red
	};

	void Awake () {	
		observers = new ArrayList ();

		Color curCol = ParseColor(External.DashboardGetColor());
		_currentIndex = IndexOfColor(curCol);

		if(_currentIndex < 0) {
			_currentIndex = 0;
		}

		ChangeColor(true);
	}

	public int IndexOfColor(Color color)
	{
		// Adding 0.1 before truncating keeps values like 242.9999 from dropping to 242.
		int _r = (int)((color.r * 255) + 0.1f);
		int _g = (int)((color.g * 255) + 0.1f);
		int _b = (int)((color.b * 255) + 0.1f);

		// When nothing matches, the loop ends with colorIndex equal to the palette length, e.g.
		// 21, and ChangeColor then wraps it to 0.
		int colorIndex = 0;
		foreach(Color col in _allColors) {
			int _r2 = (int)((col.r * 255) + 0.1f);
			int _g2 = (int)((col.g * 255) + 0.1f);
			int _b2 = (int)((col.b * 255) + 0.1f);

			if ((_r == _r2) && (_g == _g2) && (_b == _b2)) {
				break;
			}
			colorIndex++;
		}

		return colorIndex;
	}

	public void RegisterColorObject (IColorObserver observer)
	{
		observers.Add (observer);
		// Notifying right away gives a new observer the current color at once.
		NotifyColorObjects ();
	}

	public void RemoveColorObjects(IColorObserver observer)
	{
		int index = observers.IndexOf (observer);

		if (index >= 0) {
			observers.RemoveAt(index);
		}

		NotifyColorObjects ();
	}

	public void NotifyColorObjects ()
	{
		for (int i = 0; i < observers.Count; i++) {
			IColorObserver observer = (IColorObserver)observers[i];
			observer.UpdateColor(_newColor);
		}
	}

	public Color ParseColor(string colorStr)
	{
		// A string without exactly three parts yields black, which matches no palette entry. A
		// part that is not a whole number makes int.Parse throw.
		string[] result = colorStr.Split (delimiterChar);
		
		if(result.Length == 3) {
			int r = int.Parse(result[0]);
			int g = int.Parse(result[1]);
			int b = int.Parse(result[2]);
			
			return new Color(r / 255f, g / 255f, b / 255f);
		}
		
		return Color.black;
	}

	public void ChangeColor(bool increment = true)
	{
		// Wraps after the last entry, so the palette repeats.
		if(_currentIndex >= _allColors.Length) {
			_currentIndex = 0;
		}

		_newColor = _allColors[_currentIndex];

		// With increment true, applying index 1 (30,193,214) sets the index to 2 and saves
		// "30,193,214". With false, the index stays put and nothing is saved.
		if(increment) {
			_currentIndex++;

			string finalColorStr = string.Empty;
			finalColorStr += (int)((_newColor.r * 255) + 0.1f);
			finalColorStr += delimiterChar;
			finalColorStr += (int)((_newColor.g * 255) + 0.1f);
			finalColorStr += delimiterChar;
			finalColorStr += (int)((_newColor.b * 255) + 0.1f);

			External.DashboardSetColor(finalColorStr);
		}

		NotifyColorObjects ();
	}

	private void OnLevelWasLoaded () 
	{
		Color curCol = ParseColor(External.DashboardGetColor());
		_currentIndex = IndexOfColor(curCol);

		// Looks up the saved color and reapplies it, so a scene change keeps the same color and
		// the next press moves on.
		ChangeColor();
	}

	public void ChangeColorFromManager(){
		Color curCol = ParseColor(External.DashboardGetColor());
		_currentIndex = IndexOfColor(curCol);

		ChangeColor();
	}

	public Color ReturnNewColor () 
	{
		return _newColor;
	}
}
