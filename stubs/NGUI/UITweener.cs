// Stand-in for NGUI (Tasharen's UI kit): the tweener base and TweenScale, TweenAlpha, TweenPosition.
using System;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;

    // 0 at the beginning, 1 at the end; moves while the tweener is enabled.
    public float tweenFactor;

    private bool forward = true;

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
        OnUpdate(tweenFactor);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void Play(bool forward = true)
    {
        this.forward = forward;
        enabled = true;
    }

    // Unscaled time, as NGUI's tweens ignore the time scale (the pause panel tweens in while the game is stopped).
    protected void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        tweenFactor = Math.Clamp(tweenFactor + (forward ? step : -step), 0f, 1f);
        OnUpdate(tweenFactor);
        if (forward ? tweenFactor >= 1f : tweenFactor <= 0f) enabled = false;
    }

    // What a tween does at a factor.
    protected virtual void OnUpdate(float factor)
    {
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}
