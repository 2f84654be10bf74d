// Stands in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition): they run in Update, reach their end value after duration, then report it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from 'from' to 'to' over duration seconds (after delay) while enabled. Like NGUI's tweens
/// it ignores Time.timeScale. At the end it disables itself, runs onFinished (which holds the AddOnFinished
/// callbacks) and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public Method method = Method.Linear;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
    public float delay;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    bool forward = true;
    bool started;
    float delayLeft;

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Back to the start of the current direction, with the start value applied.</summary>
    public void ResetToBeginning()
    {
        started = false;
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!started)
        {
            started = true;
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
        }
        float step = duration > 0f ? dt / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        if (forward ? factor < 1f : factor > 0f) return;

        enabled = false;
        started = false;
        EventDelegate.Execute(onFinished);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    void Sample(float f)
    {
        float v = Ease(f);
        OnUpdate(animationCurve.Evaluate(v));
    }

    float Ease(float f)
    {
        switch (method)
        {
            case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
            case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
            case Method.EaseInOut: return (1f - Mathf.Cos(f * Mathf.PI)) * 0.5f;
            case Method.BounceIn: return 1f - Bounce(1f - f);
            case Method.BounceOut: return Bounce(f);
            default: return f;
        }
    }

    /// <summary>Rises to 1 by 0.36, then three ever smaller bounces off 1.</summary>
    static float Bounce(float f)
    {
        const float k = 7.5625f;
        if (f < 1f / 2.75f) return k * f * f;
        if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return k * f * f + 0.75f; }
        if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return k * f * f + 0.9375f; }
        f -= 2.625f / 2.75f;
        return k * f * f + 0.984375f;
    }

    /// <summary>Applies the eased factor (0 = from, 1 = to; may overshoot).</summary>
    protected abstract void OnUpdate(float f);

    /// <summary>The tween of that type on go (added if missing), restarted forward over duration.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.forward = true;
        tween.factor = 0f;
        tween.started = false;
        tween.enabled = true;
        return tween;
    }
}

/// <summary>Fades the widget (else the panel) on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float mAlpha = 1f;

    public float value
    {
        get
        {
            UIWidget[] w = GetComponents<UIWidget>();
            UIPanel[] p = GetComponents<UIPanel>();
            return w.Length > 0 ? w[0].alpha : p.Length > 0 ? p[0].alpha : mAlpha;
        }
        set
        {
            UIWidget[] w = GetComponents<UIWidget>();
            UIPanel[] p = GetComponents<UIPanel>();
            if (w.Length > 0) w[0].alpha = value;
            else if (p.Length > 0) p[0].alpha = value;
            else mAlpha = value;
        }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}
