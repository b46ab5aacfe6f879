/*
 * A panel window opened and closed by a scale or fade tween, with optional delays. Awake sets up
 * the closed state so that Open only has to animate. SoonClose closes it at once with no
 * animation.
 */
using UnityEngine;

[RequireComponent (typeof(UIPanel))]
public class Window : MonoBehaviour
{
    public enum WindowAnimationType
    {
        Scale,
        Fade
    }

	public WindowAnimationType AnimationType;

	protected bool _isOpen;
	protected float _windowOpenDelayTime;
	protected float _windowCloseDelayTime;
	protected float _windowAnimationTime = 0.15f;

	public bool IsOpen
	{
		get { return _isOpen; }
	}

	protected virtual void Awake()
	{
		// A window counts as open if its panel is visible when Awake runs.
		_isOpen = GetComponent<UIPanel>().alpha != 0;

		// A closed scale window is made fully opaque but shrunk to nothing, so Open only needs to
		// grow it. A closed fade window stays at alpha 0.
		if (!_isOpen && AnimationType == WindowAnimationType.Scale)
		{
			GetComponent<UIPanel>().alpha = 1;
			this.gameObject.transform.localScale = Vector3.zero;
		}
	}

	public virtual void Open()
	{
		if(AnimationType == WindowAnimationType.Fade)
		{
			TweenAlpha.Begin(this.gameObject, _windowAnimationTime, 1);
			// Begin starts the tween and the delay is set on it afterwards. The delays are 0
			// unless a subclass sets them.
			this.GetComponent<TweenAlpha>().delay = _windowOpenDelayTime;
		}
		else if(AnimationType == WindowAnimationType.Scale)
		{
			TweenScale.Begin (this.gameObject, _windowAnimationTime, Vector3.one);
			this.GetComponent<TweenScale>().delay = _windowOpenDelayTime;
		}
		// IsOpen turns true at once, before the animation or its delay ends.
		_isOpen = true;
	}

	public virtual void Close()
	{
		if(AnimationType == WindowAnimationType.Fade)
		{
			TweenAlpha.Begin (this.gameObject, _windowAnimationTime, 0);
			this.GetComponent<TweenAlpha>().delay = _windowCloseDelayTime;
		}
		else if(AnimationType == WindowAnimationType.Scale)
		{
			TweenScale.Begin (this.gameObject, _windowAnimationTime, Vector3.zero);
			this.GetComponent<TweenScale>().delay = _windowCloseDelayTime;
		}
		_isOpen = false;
	}

	public virtual void SoonClose()
	{
		if(AnimationType == WindowAnimationType.Fade)
		{
			// Values are set directly, so the window disappears this frame without a tween.
			GetComponent<UIPanel>().alpha = 0;
		}
		else if(AnimationType == WindowAnimationType.Scale)
		{
			this.gameObject.transform.localScale = Vector3.zero;
		}
		_isOpen = false;
	}
}
