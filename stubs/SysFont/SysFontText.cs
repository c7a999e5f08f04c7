// Stand-in for the SysFont plugin's text component: renders nothing; keeps the text, colour and size, estimates the text's pixel size,
// and keeps its MeshFilter's mesh (when it has one) as the quad the text is drawn on, that many units wide and high.
using UnityEngine;

public class SysFontText : MonoBehaviour
{
    // Plain estimate of a glyph's width and a line's height, as fractions of the font size.
    private const float CharWidthPerSize = 0.5f;
    private const float LineHeightPerSize = 1.2f;

    private string text = "";
    private int fontSize = 24;

    public Color FontColor = Color.white;

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            UpdateMesh();
        }
    }

    public int FontSize
    {
        get { return fontSize; }
        set
        {
            fontSize = value;
            UpdateMesh();
        }
    }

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

    private void UpdateMesh()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null)
        {
            float x = TextWidthPixels / 2f;
            float y = TextHeightPixels / 2f;
            filter.mesh.vertices = new[] { new Vector3(-x, -y, 0), new Vector3(x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0) };
        }
    }
}
