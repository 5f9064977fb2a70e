// Stand-in for NGUI's UISprite: keeps the fill amount and gradient colours; no rendering.
using UnityEngine;

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
}
