using UnityEngine;
using static StageData;

public class LinearMovementObstacle : MapObject
{
    protected TweenPosition _tweenPostion;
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

        if (_tweenPostion == null)
        {
            _tweenPostion = gameObject.AddComponent<TweenPosition>();
            _tweenPostion.duration = _linearDuration / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _tweenPostion.delay = _linearDelay / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed;
            _tweenPostion.ignoreTimeScale = false;
            _tweenPostion.style = UITweener.Style.Once;
        }

        _tweenPostion.from = transform.localPosition;
        _tweenPostion.to = _tweenPostion.from + _linearDistance;
        _tweenPostion.enabled = true;

        _tweenPostion.PlayForward();
        _tweenPostion.ResetToBeginning();
    }
}
