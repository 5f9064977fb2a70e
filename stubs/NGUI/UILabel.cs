// Stand-in for NGUI's UILabel: keeps the text, its effect colour and font; no rendering.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
    public Font trueTypeFont;
}
