// Stand-in for NGUI's TweenAlpha: fades the alpha of the widget, else the panel, on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        float alpha = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        UIPanel panel = GetComponent<UIPanel>();
        if (widget != null) widget.alpha = alpha;
        else if (panel != null) panel.alpha = alpha;
    }
}
