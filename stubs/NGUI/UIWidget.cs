// Stand-in for NGUI's UIWidget: keeps the colour (alpha is its a); no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}
