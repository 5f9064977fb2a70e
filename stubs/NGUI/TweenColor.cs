// Stand-in for NGUI's TweenColor: blends the colour of the widget, else the sprite renderer, else the light, on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        Color color = Color.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Light light = GetComponent<Light>();
        if (widget != null) widget.color = color;
        else if (sprite != null) sprite.color = color;
        else if (light != null) light.color = color;
    }
}
