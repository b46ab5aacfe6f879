/*
 * Player body for flight. The first Play records its own height and its parent's height, then
 * every Play sets a fixed tilt and attaches a jump effect. Each Update moves it by 40% of how far
 * the parent has risen since that record, and eases the tilt toward RUN_ROTATION while the parent
 * falls. It switches the player back to Run once the falling parent is at or below its recorded
 * starting height.
 */
using UnityEngine;

public class FlyBody : PlayerBody
{
  private static readonly Quaternion FLY_ROTATION = Quaternion.Euler(45, 0, 0);
  private static readonly Quaternion RUN_ROTATION = Quaternion.Euler(45, 0, 0); 


  private float _posY;
  private float _parentInitialPosY;
  private float _parentBeforePosY;

  private bool _needToInitialize = true;

  private void Update()
  {
    // ジャンプしたＹ位置から、親になっているプレイヤーがどのくらい離れているか調べて、
    // 同じだけ自分の位置を動かす。そうすることによって、着地したら落下も止まる。

    float parentNowPosy = _parent.transform.position.y;

    // 落下して元の高さまで戻ったら
    if(parentNowPosy < _parentBeforePosY && parentNowPosy <= _parentInitialPosY)
    {
      // Runに戻る
      SingletonMonoBehaviour<PlayerController>.Instance.Player.ChangeBody(Player.BodyType.Run);
      return;
    }
    // 落下中は走行時の傾きへ近づける。
    else if(parentNowPosy < _parentBeforePosY)
    {
      transform.rotation = Quaternion.Lerp(transform.rotation, RUN_ROTATION, 0.1f);
    }

    float parentSubPosY = parentNowPosy - _parentInitialPosY;
    // Example: if the parent is 2 above its recorded height, this body sits 0.8 above its own
    // recorded height.
    transform.setPositionY(_posY + parentSubPosY * 0.4f);
    _parentBeforePosY = parentNowPosy;
  }

  public override void Play(PlayerBody beforeBody)
  {
    base.Play(beforeBody);

    // Heights are captured only on the first Play, so every later flight is measured from that
    // first parent height.
    if (_needToInitialize)
    {
      _posY = transform.position.y;
      _parentInitialPosY = _parent.transform.position.y;
      _needToInitialize = false;
    }
    // Resetting the previous height to the starting height means the first Update cannot count as
    // falling until the parent actually moves down.
    _parentBeforePosY = _parentInitialPosY;
    transform.rotation = FLY_ROTATION;

    GameObject effect = Instantiate(Resources.Load("Prefab/Effect/JumpEffect")) as GameObject;
    effect.transform.SetParent(transform, true);
    effect.transform.localPosition = new Vector3(0, 0.17f, 0.5f);
  }

  public override Player.BodyType GetBodyType()
  {
    return Player.BodyType.Fly;
  }
}
