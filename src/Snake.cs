/*
 * Obstacle whose child segments follow a path. The first segment heads to each point in
 * _movePointList in turn, and every other segment heads to where the segment ahead of it was, so
 * the body trails behind. The snake waits until the player is within _range on z. Each leg then
 * takes _moveTime, and at the end of the path the snake loops or stops according to _isLoop.
 */
using UnityEngine;
using System.Collections.Generic;

public class Snake : ObstacleFloor
{
  [SerializeField]
  [Header("蛇")]
  private float _moveTime = 0.15f;

  [SerializeField]
  private float _range = 20;

  [SerializeField]
  private List<Vector3> _movePointList = new List<Vector3>();

  [SerializeField]
  private bool _isLoop = true;

  private List<SnakeChild> _childList = new List<SnakeChild>();

  private float _moveLimit;
  private int _movePointNo;

  private State _state;
  private enum State
  {
    Wait,
    Move,
    Stop
  }

  public override void Init(StageData.ObjectData objectData)
  {
    base.Init(objectData);

    // Init resets the state so that a snake reused from the pool starts over from the first point.
    _moveLimit   = 0;
    _movePointNo = 0;
    _state       = State.Wait;

    _childList.Clear();
    foreach (Transform child in transform)
    {
      _childList.Add(new SnakeChild(child));
    }
    SetNextPoint();
  }

  private void SetNextPoint()
  {
    _childList[0].SetNextPoint(_movePointList[_movePointNo]);
    for (int i = 1; i < _childList.Count; i++)
    {
      // Each segment targets the position of the segment ahead at the start of the leg, so every
      // segment moves up one place per leg.
      _childList[i].SetNextPoint(_childList[i - 1].Position);
    }
  }

  public override void Release()
  {
    base.Release();

    _originalChild.tag = "FloorChild";
    _originalChild.transform.localPosition = Vector3.zero;
  }

  private void Update()
  {
    if (_state != State.Move)
    {
      return;
    }

    // Clamping lets rate reach exactly 1 so segments land on their targets. For example, with 0.15
    // s legs and 0.1 s frames, rate goes 0.67 and then 1.
    _moveLimit = Mathf.Min(_moveLimit + Time.deltaTime, _moveTime);
    float rate = _moveLimit / _moveTime;
    foreach (SnakeChild child in _childList)
    {
      child.Move(rate);
    }

    if (rate < 1.0f)
    {
      return;
    }

    // 一区間移動し終わったら次へ。
    _moveLimit = 0;
    _movePointNo++;

    // Past the last point, a looping snake restarts at point 0; otherwise it stops and stays in
    // place.
    if (_movePointNo == _movePointList.Count)
    {
      if (_isLoop)
      {
        _movePointNo = 0;
      }
      else
      {
        _state = State.Stop;
        return;
      }
    }
    SetNextPoint();
  }

  protected override void LateUpdate()
  {
    base.LateUpdate();

    Player player = SingletonMonoBehaviour<PlayerController>.Instance.Player;
    if (player == null || _state != State.Wait)
    {
      return;
    }
    // This is the distance of the snake ahead of the player along z. Once it is inside _range, the
    // snake starts moving and stays out of Wait until the next Init.
    if (transform.position.z - player.transform.position.z > _range)
    {
      return;
    }
    _state = State.Move;

  }

  public override MapObjectType GetObjectType()
  {
    return MapObjectType.Snake;
  }
}
