/*
 * On Init, the child position tween is set to wait 3.2 seconds and then move in 0.1 seconds, both
 * divided by game speed. For example, a speed of 2 gives 1.6 and 0.05 seconds.
 */
using UnityEngine;

public class Toge : MapObject
{
  public override void Init(StageData.ObjectData objectData)
  {
    base.Init(objectData);

    TweenPosition tween = transform.GetComponentInChildren<TweenPosition>();
    tween.delay    = 3.2f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
    tween.duration = 0.1f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
  }

  public override MapObjectType GetObjectType()
  {
    return MapObjectType.Toge;
  }
}
