/*
 * Base for obstacles that rotate in repeated steps. Each step tweens from the current Euler angles
 * to the angles returned by GetNextRotation. The step waits _stopTime, then turns over
 * _rotationTime, and both times are divided by game speed. When a step finishes, the next step
 * starts from wherever the object ended, so the cycle repeats until the tween is disabled.
 */
using UnityEngine;
using System.Linq;

public class RotationObstacle : MapObject
{
  private TweenRotation _tweenRotation;

  [SerializeField]
  [Header("回転オブジェクト")]
  private float _rotationTime;

  [SerializeField]
  private float _stopTime;

  public override void Init(StageData.ObjectData objectData)
  {
    base.Init(objectData);
    StartRotation();
  }

  private void StartRotation()
  {
    // The tween is set up only once, so its duration keeps the game speed in effect at the first
    // Init.
    if (_tweenRotation == null)
    {
      _tweenRotation = gameObject.GetComponent<TweenRotation>();
      _tweenRotation.duration = _rotationTime / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
      _tweenRotation.ignoreTimeScale = false;
      _tweenRotation.style = UITweener.Style.Once;
      EventDelegate.Set(_tweenRotation.onFinished, OnFinishedRotation);
    }

    // Starting each step from the current angles lets subclasses compute the next target from the
    // actual pose.
    Vector3 startRotation = transform.rotation.eulerAngles;
    Vector3 endRotation = GetNextRotation(startRotation);
    _tweenRotation.from = startRotation;
    _tweenRotation.to = endRotation;
    _tweenRotation.delay = _stopTime / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
    _tweenRotation.enabled = true;
    _tweenRotation.Play();
    _tweenRotation.ResetToBeginning();
  }

  protected virtual Vector3 GetNextRotation(Vector3 startRotation)
  {
    // With this default, the object turns toward zero angles every step.
    return Vector3.zero;
  }

  protected virtual void OnFinishedRotation()
  {
    StartRotation();
  }
}
