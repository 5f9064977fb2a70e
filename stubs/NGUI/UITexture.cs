// Stand-in for NGUI's UITexture: keeps the texture and the size it is given; no rendering.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public int width;
    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
