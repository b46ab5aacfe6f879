/*
 * Scrolls this transform vertically by dragging with the mouse or a touch inside a screen-pixel
 * rectangle, and keeps gliding with decaying inertia after release. The y position is clamped
 * between two borders that are set from outside through the write-only properties.
 */
using UnityEngine;


public class NGUIScrollView : MonoBehaviour
{
	private float _scrollSpeed;

	private const float SCROLL_SPEED_RATE = 100;
	private const float SCROLL_SPEED_MAX = 3000;
	private const float DECELERATION_RATE = 0.95f;
	private const float SCROLL_STOP_BORDER = 500f;

	private const float MOVE_Y_MIN = 1f;
	private const float MOVE_Y_RATE = 1f;

	protected float _topBorder;
	protected float _underBorder;
	protected Rect _rangeRect;

	protected bool _isTouch;
	protected Vector3 _prevTapPosition = Vector3.zero;

	public float TopBorder { set { _topBorder = value; } }
	public float UnderBorder { set { _underBorder = value; } }
	public Rect RangeRect { set { _rangeRect = value; } }

	protected virtual void Update()
	{
		// No input is handled and no inertia applied while a scene fade is running.
		if (SingletonMonoBehaviour<SceneManager>.Instance.IsFading) return;
		// While the pointer is outside the rectangle, any touch is cancelled, and inertia does not
		// advance because the method returns first.
		if (!DetectTouchWithinRange(Input.mousePosition))
		{
			_isTouch = false;
			return;
		}
		var localPos = transform.localPosition;
		if (Input.GetMouseButtonDown(0))
		{
			_scrollSpeed = 0;
			_isTouch = true;
			_prevTapPosition = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0) || Input.GetMouseButton(0))
		{
			if (_isTouch)
			{
				localPos = transform.localPosition;
				// The content moves only when the pointer moved at least 1 px vertically. It
				// follows the screen-pixel delta 1:1, and its x is held fixed.
				if (Mathf.Abs(Input.mousePosition.y - _prevTapPosition.y) >= MOVE_Y_MIN)
				{
					localPos += (Input.mousePosition - _prevTapPosition) * MOVE_Y_RATE;
					localPos.x = transform.localPosition.x;
					var tmpSpeed = SCROLL_SPEED_RATE * (Input.mousePosition.y - _prevTapPosition.y);
					// The new speed is averaged with the old one. For example, from 0, a 10 px
					// move gives 1000 and a speed of 500, and the result is capped at ±3000.
					_scrollSpeed = (_scrollSpeed + tmpSpeed) * 0.5f;
					if (_scrollSpeed < 0)
					{
						_scrollSpeed = Mathf.Max(_scrollSpeed, -SCROLL_SPEED_MAX);
					}
					else
					{
						_scrollSpeed = Mathf.Min(_scrollSpeed, SCROLL_SPEED_MAX);
					}
				}
			}
			if (Input.GetMouseButton(0))
			{
				_prevTapPosition = Input.mousePosition;
				_isTouch = true;
			}
			else
			{
				_isTouch = false;
			}
		}
		else if (_scrollSpeed != 0)
		{
			// Each frame the inertia shrinks by 5% and stops below 500. Starting from 3000, it
			// stops after 35 frames.
			localPos.y += Time.deltaTime * _scrollSpeed;
			_scrollSpeed *= DECELERATION_RATE;
			if (Mathf.Abs(_scrollSpeed) < SCROLL_STOP_BORDER)
			{
				_scrollSpeed = 0;
			}
		}
		// _topBorder works as the lower limit of y and _underBorder as the upper limit.
		if (localPos.y > _underBorder) { localPos.y = _underBorder; }
		if (localPos.y < _topBorder) { localPos.y = _topBorder; }
		transform.localPosition = localPos;
	}

	// 指定範囲内にタッチされたか
	private bool DetectTouchWithinRange(Vector3 touchPoint)
	{
		// The rectangle is in screen pixels, and points on its edges count as inside.
		if (touchPoint.x < _rangeRect.x || touchPoint.x > _rangeRect.x + _rangeRect.width)
			return false;
		if (touchPoint.y < _rangeRect.y || touchPoint.y > _rangeRect.y + _rangeRect.height)
			return false;
		return true;
	}
}
