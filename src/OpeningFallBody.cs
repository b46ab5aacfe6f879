/*
 * Player body for the opening drop. Play stops the music, plays engine sounds at 0 and 0.35
 * seconds and a start sound at 0.5 seconds, then starts the fall and scale tweens together. When
 * the fall tween ends, a break sound plays and GameManager is told the opening fall is finished.
 */
using UnityEngine;

public class OpeningFallBody : PlayerBody
{
  private TweenPosition _fallTween;
  private TweenScale    _scaleUp;

  #region 初期化
  protected override void Awake()
  {
    base.Awake();

    _fallTween = GetComponent<TweenPosition>();
    _scaleUp   = GetComponent<TweenScale>();
    // Both tweens start disabled so that nothing moves before Play.
    _fallTween.enabled = false;
    _scaleUp.enabled   = false;
  }

  private void OnFinishedAnimation()
  {
    SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Break");
    SingletonMonoBehaviour<GameManager>.Instance.OnFinishedOpeningFall();
  }

  public override void Play(PlayerBody beforeBody)
  {
    base.Play(beforeBody);

    // EventDelegate.Set replaces any earlier handler, so calling Play again does not stack
    // callbacks.
    EventDelegate.Set(_fallTween.onFinished, OnFinishedAnimation);
    SingletonMonoBehaviour<BGMManager>.Instance.StopBGM();
    SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Engine");
    StartCoroutine(this.DelayMethod(0.35f, () => 
      {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Engine");
      }));
    StartCoroutine(this.DelayMethod(0.5f, () =>
      {
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE("SE_Start");
      }));
    
    _fallTween.enabled = true;
    _scaleUp.enabled   = true;
    _fallTween.PlayForward();
    _scaleUp.PlayForward();
  }

  public override Player.BodyType GetBodyType()
  {
    return Player.BodyType.OpeningFall;
  }
  #endregion
}
