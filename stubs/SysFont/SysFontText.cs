// Stand-in for the SysFont plugin's text component: renders nothing; keeps the text, colour and size and estimates the text's pixel size.
using UnityEngine;

public class SysFontText : MonoBehaviour
{
    // Plain estimate of a glyph's width and a line's height, as fractions of the font size.
    private const float CharWidthPerSize = 0.5f;
    private const float LineHeightPerSize = 1.2f;

    public string Text = "";
    public Color FontColor = Color.white;
    public int FontSize = 24;

    public int TextWidthPixels
    {
        get
        {
            int longest = 0;
            foreach (string line in Lines())
            {
                if (line.Length > longest)
                {
                    longest = line.Length;
                }
            }
            return Mathf.RoundToInt(longest * FontSize * CharWidthPerSize);
        }
    }

    public int TextHeightPixels
    {
        get
        {
            return Mathf.RoundToInt(Lines().Length * FontSize * LineHeightPerSize);
        }
    }

    private string[] Lines()
    {
        if (string.IsNullOrEmpty(Text))
        {
            return new string[0];
        }
        return Text.Split('\n');
    }
}
