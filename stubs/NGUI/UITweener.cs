// Stand-in for NGUI (Tasharen's UI kit): the tweener base and TweenScale, TweenAlpha, TweenPosition.
using System;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;

    // 0 at the beginning, 1 at the end; moves while the tweener is enabled.
    float tweenFactor;

    bool forward = true;

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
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
        if (forward ? tweenFactor >= 1f : tweenFactor <= 0f) enabled = false;
    }
}

public class TweenScale : UITweener { }

public class TweenAlpha : UITweener { }

public class TweenPosition : UITweener { }
