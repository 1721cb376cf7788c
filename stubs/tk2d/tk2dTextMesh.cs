// Stands in for 2D Toolkit (tk2d): tk2dTextMesh keeps its text and look, and prints each change of text (the screen print).
using System.Text;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    private string _text = "";
    private Color _color = Color.white;
    private Vector3 _scale = Vector3.one;
    private int _sortingOrder;

    public TextAnchor anchor = TextAnchor.LowerLeft;
    public bool formatting;
    public int wordWrapWidth;
    public float LineSpacing;

    /// <summary>Setting a text that differs from the current one prints `text PATH: TEXT`.</summary>
    public string text
    {
        get { return _text; }
        set
        {
            string v = value ?? "";
            if (v == _text) return;
            _text = v;
            Engine.Print("text " + tk2dPath.Of(transform) + ": " + OneLine(v));
        }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    /// <summary>Kept here and copied to a Renderer on the same object, if it has one.</summary>
    public int SortingOrder
    {
        get { return _sortingOrder; }
        set
        {
            _sortingOrder = value;
            foreach (Renderer r in GetComponents<Renderer>()) r.sortingOrder = value; // GetComponent would add one to a placeholder
        }
    }

    /// <summary>Builds the mesh in tk2d; there is no mesh here, and the text was printed when set.</summary>
    public void Commit()
    {
    }

    /// <summary>
    /// The text's box in local space (scale applied) as this text mesh would lay it out, with a
    /// nominal font (there is none here): lines 0.5 units high, characters 0.25 units wide, and
    /// wordWrapWidth in font pixels of 1/100 unit, so a line holds wordWrapWidth / 25 characters.
    /// </summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        const float lineHeight = 0.5f, advance = 0.25f;
        int wrap = wordWrapWidth > 0 ? Mathf.Max(1, (int)(wordWrapWidth / (advance * 100f))) : int.MaxValue;
        int lines = 0, widest = 0;
        foreach (string paragraph in (str ?? "").Replace("\r", "").Split('\n'))
        {
            int length = 0;
            lines++;
            foreach (string word in paragraph.Split(' '))
            {
                int add = length == 0 ? word.Length : word.Length + 1;
                if (length > 0 && length + add > wrap) { widest = Mathf.Max(widest, length); lines++; length = word.Length; }
                else length += add;
            }
            widest = Mathf.Max(widest, length);
        }
        float w = widest * advance * Mathf.Abs(scale.x), h = lines * lineHeight * Mathf.Abs(scale.y);
        string a = anchor.ToString(); // UpperLeft ... LowerRight
        int column = a.EndsWith("Left") ? 0 : a.EndsWith("Center") ? 1 : 2, row = a.StartsWith("Upper") ? 0 : a.StartsWith("Middle") ? 1 : 2;
        float x = column == 0 ? w / 2 : column == 1 ? 0 : -w / 2;
        float y = row == 0 ? -h / 2 : row == 1 ? 0 : h / 2;
        return new Bounds(new Vector3(x, y, 0), new Vector3(w, h, 0));
    }

    private static string OneLine(string s)
    {
        return s.Replace("\r", "").Replace("\n", "\\n");
    }
}

internal static class tk2dPath
{
    /// <summary>The names of the object and its parents, root first, joined by '/'.</summary>
    internal static string Of(Transform t)
    {
        StringBuilder sb = new StringBuilder();
        for (Transform p = t; p != null; p = p.parent)
        {
            if (sb.Length > 0) sb.Insert(0, '/');
            sb.Insert(0, p.name);
        }
        return sb.ToString();
    }
}
