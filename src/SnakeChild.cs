/*
 * Wraps one snake segment's transform and tags it Obstacle. It moves the segment linearly from
 * where it was at SetNextPoint to the given end point; a rate of 0.5 places it halfway.
 */
using UnityEngine;

public class SnakeChild
{
  private Transform _transform;

  private Vector3 _startPoint;
  private Vector3 _endPoint;

  public SnakeChild(Transform transform)
  {
    _transform = transform;
    transform.tag = "Obstacle";
  }

  public Vector3 Position
  {
    get
    {
      return _transform.localPosition;
    }
  }

  public void SetNextPoint(Vector3 endPoint)
  {
    _startPoint = _transform.localPosition;
    _endPoint   = endPoint;
  }

  public void Move(float moveRate)
  {
    _transform.localPosition = _startPoint * (1 - moveRate) + _endPoint * moveRate;
  }
}
