// Stand-in for the NGUI add-on's tweens: UITweener, which moves a factor from 0 to 1 (or back) over
// `duration` after `delay`, and TweenPosition, TweenRotation, TweenScale and TweenAlpha, which put
// the curve's value between `from` and `to` on their object.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    /// <summary>
    /// A straight line by default in this stub, whereas NGUI's UITweener starts with an ease-in-out
    /// curve.
    /// </summary>
    public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float _factor;
    float _direction = 1f;
    bool _started;
    float _waited;

    public float tweenFactor
    {
        get => _factor;
        set => _factor = Mathf.Clamp01(value);
    }

    public void Play(bool forward = true)
    {
        _direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    // Back to the start of the current direction; the delay counts again.
    public void ResetToBeginning()
    {
        _started = false;
        _factor = _direction < 0f ? 1f : 0f;
        Sample(_factor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float t = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(t) : t, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!_started) { _started = true; _waited = 0f; }
        if (_waited < delay)
        {
            _waited += dt;
            if (_waited < delay) return;
            dt = _waited - delay;
        }

        _factor += (duration > 0f ? dt / duration : 1000f) * _direction;

        if (style == Style.Loop)
        {
            if (_factor > 1f || _factor < 0f) _factor -= Mathf.FloorToInt(_factor);
        }
        else if (style == Style.PingPong)
        {
            if (_factor > 1f) { _factor = 2f - _factor; _direction = -_direction; }
            else if (_factor < 0f) { _factor = -_factor; _direction = -_direction; }
            _factor = Mathf.Clamp01(_factor);
        }
        else if (duration <= 0f || (_direction > 0f ? _factor >= 1f : _factor <= 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(_factor, false);
    }

    // For Begin: the tween on the object (added if missing), set to run once forward over duration.
    protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
    {
        // Unlike NGUI's Begin, which also resets the curve and clears onFinished, this sets only
        // duration, style and direction, so finish callbacks added earlier stay.
        var tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.style = Style.Once;
        tween._direction = 1f;
        return tween;
    }

    // For Begin, once from and to are set: starts over; no duration puts the end value at once.
    protected void Launch()
    {
        ResetToBeginning();
        enabled = true;
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    public Vector3 value
    {
        get => transform.localPosition;
        set => transform.localPosition = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Vector3.LerpUnclamped(from, to, factor);

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = Prepare<TweenPosition>(go, duration);
        tween.from = tween.value;
        tween.to = pos;
        tween.Launch();
        return tween;
    }
}

// from and to are Euler angles, blended axis by axis, so a turn of 359 degrees goes all the way round.
public class TweenRotation : UITweener
{
    public Vector3 from, to;

    public Quaternion value
    {
        get => transform.localRotation;
        set => transform.localRotation = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor));

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var tween = Prepare<TweenRotation>(go, duration);
        tween.from = tween.value.eulerAngles;
        tween.to = rot.eulerAngles;
        tween.Launch();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    public Vector3 value
    {
        get => transform.localScale;
        set => transform.localScale = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Vector3.LerpUnclamped(from, to, factor);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tween = Prepare<TweenScale>(go, duration);
        tween.from = tween.value;
        tween.to = scale;
        tween.Launch();
        return tween;
    }
}

// Fades the widget on its object, or else its panel.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float value
    {
        get
        {
            var widget = GetComponent<UIWidget>();
            if (widget != null) return widget.alpha;
            var panel = GetComponent<UIPanel>();
            return panel != null ? panel.alpha : 1f;
        }
        set
        {
            var widget = GetComponent<UIWidget>();
            if (widget != null) { widget.alpha = value; return; }
            var panel = GetComponent<UIPanel>();
            if (panel != null) panel.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = from + (to - from) * factor;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = Prepare<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        tween.Launch();
        return tween;
    }
}
