/*
 * Spins the target every frame at the current speed. It starts with a slow automatic spin around
 * y. A press stops the spin, and a horizontal drag sets a new y spin speed that persists after
 * release. Subclasses can choose another target and turn touch off.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
	protected static readonly Vector3 AUTO_ROTATION_SPEED = new Vector3(0, -25, 0);
	protected GameObject _target;

	protected const float ROTATION_SPEED_RATE = 30;

	protected Vector3 _touchStartPoint;
	protected Vector3 _rotationSpeed = AUTO_ROTATION_SPEED;

	public virtual void Init()
	{
		// Init is the only place that brings back the automatic spin after a press or drag.
		_rotationSpeed = AUTO_ROTATION_SPEED;
	}

	protected virtual void GetTarget()
	{
		_target = this.gameObject;
	}

	protected virtual void Update()
	{
		// The target is found lazily, on the first Update that finds none.
		if (_target == null) GetTarget();
		_target.transform.Rotate(_rotationSpeed * Time.deltaTime);
	}

	protected virtual bool isEnabledTouch()
	{
		return true;
	}

	protected virtual void OnPress(bool isDown)
	{
		if (!isEnabledTouch()) return;
		if (isDown)
		{
			_rotationSpeed = Vector3.zero;
		}
	}

	protected virtual void OnDrag(Vector2 deltaVec2)
	{
		if (!isEnabledTouch()) return;

		var delta = (Vector3)deltaVec2;

		delta *= ROTATION_SPEED_RATE;
		// Only the horizontal part of the drag counts. For example, a 2 px drag to the right gives
		// a y speed of -60 degrees per second.
		_rotationSpeed.y = -delta.x;
	}
}
