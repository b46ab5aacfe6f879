/*
 * Base for obstacles that slide once by a fixed offset: Init creates its own TweenPosition on
 * first use, with timings scaled by GameSpeed, then on every Init moves from the current local
 * position by _linearDistance, e.g. (0,0,10) with (0,0,-5) ends at (0,0,5).
 */
using UnityEngine;
using static StageData;

public class LinearMovementObstacle : MapObject
{
    /// <summary>
    /// Protected so subclasses can read its settings after base.Init.
    /// </summary>
    protected TweenPosition _tweenPosition;
    [SerializeField]
    [Header("直線移動")]
    private Vector3 _linearDistance;
    [SerializeField]
    protected float _linearDuration;
    [SerializeField]
    protected float _linearDelay;

    public override void Init(ObjectData objectData)
    {
        base.Init(objectData);

        if (_tweenPosition == null)
        {
            _tweenPosition = gameObject.AddComponent<TweenPosition>();
            // GameSpeed is read only when the tween is created, so later changes do not affect it.
            _tweenPosition.duration = _linearDuration / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _tweenPosition.delay = _linearDelay / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _tweenPosition.ignoreTimeScale = false;
            _tweenPosition.style = UITweener.Style.Once;
        }

        _tweenPosition.from = transform.localPosition;
        _tweenPosition.to = _tweenPosition.from + _linearDistance;
        _tweenPosition.enabled = true;

        _tweenPosition.PlayForward();
        _tweenPosition.ResetToBeginning();
    }
}
