// Stand-in for NGUI's UITweener: while enabled, waits `delay`, then moves tweenFactor over `duration`
// seconds of unscaled time and applies it; a Once tween then disables itself and calls its callbacks.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public float tweenFactor;

    float _direction = 1f;
    float _waitLeft;
    bool _started;
    List<EventDelegate.Callback> _onFinished = new List<EventDelegate.Callback>();

    // Applies the value at this factor (0 = from, 1 = to).
    protected abstract void OnUpdate(float factor);

    void Update()
    {
        if (!_started)
        {
            _started = true;
            _waitLeft = delay;
        }
        if (_waitLeft > 0f)
        {
            _waitLeft -= Time.unscaledDeltaTime;
            return;
        }
        tweenFactor += _direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
        if (style == Style.Loop)
        {
            tweenFactor -= Mathf.Floor(tweenFactor);
        }
        else if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f))
        {
            tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
            _direction = -_direction;
        }
        if (style == Style.Once && (_direction > 0f ? tweenFactor >= 1f : tweenFactor <= 0f))
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            OnUpdate(tweenFactor);
            enabled = false;
            foreach (EventDelegate.Callback callback in _onFinished.ToArray()) callback();
            return;
        }
        OnUpdate(tweenFactor);
    }

    // Back to the start of the current direction; the delay starts again.
    public void ResetToBeginning()
    {
        _started = false;
        tweenFactor = _direction < 0f ? 1f : 0f;
        OnUpdate(tweenFactor);
    }

    public void PlayForward() { Play(1f); }

    public void PlayReverse() { Play(-1f); }

    void Play(float direction)
    {
        _direction = direction;
        if (!enabled) _started = false;
        enabled = true;
    }

    // Callbacks are kept across plays.
    public void AddOnFinished(EventDelegate.Callback callback)
    {
        _onFinished.Add(callback);
    }
}
