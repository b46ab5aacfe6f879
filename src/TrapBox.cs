/*
 * Box whose first child, the hand, shoots to local x -0.9 over 0.1 seconds when the player comes
 * within _shotDistance on z. It fires once per Init.
 */
using UnityEngine;

public class TrapBox : MapObject
{
  [SerializeField]
  [Header("びっくり箱")]
  private float _shotDistance = 0.6f;

  private GameObject _hand;

  private bool _canShot;

  public override void Init(StageData.ObjectData objectData)
  {
    base.Init(objectData);

    // Re-arming here lets a box reused from the pool fire again.
    _canShot = true;

    if (_hand == null)
    {
      _hand = transform.GetChild(0).gameObject;
    }
    else
    {
      // TweenPosition.Begin added this tween during the previous shot; removing it lets the hand
      // be reset to its rest position.
      Destroy(_hand.GetComponent<TweenPosition>());
    }

    // 足が2重突きして落ちてしまうケースを防ぐためにポジションを少しずらす。
    _hand.transform.localPosition = Vector3.zero;
    _hand.transform.addLocalPositionX(0.01f);
  }

  protected override void LateUpdate()
  {
    base.LateUpdate();

    Player player = SingletonMonoBehaviour<PlayerController>.Instance.Player;
    if (player == null || !_canShot)
    {
      return;
    }
    if (transform.position.z - player.transform.position.z > _shotDistance)
    {
      return;
    }

    Vector3 endPoint = Vector3.zero;
    endPoint.x = -0.9f;
    TweenPosition tween = TweenPosition.Begin(_hand, 0.1f, endPoint);
    tween.ignoreTimeScale = false;

    // Clearing the flag limits the box to one shot until the next Init.
    _canShot = false;
  }

  public override MapObjectType GetObjectType()
  {
    return MapObjectType.TrapBox;
  }
}
