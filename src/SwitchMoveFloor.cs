/*
 * A moving floor that slides once by _moveDistance over _moveTime when the player enters its
 * trigger. Init puts the switch at the stored _switchPostion, removes any TweenPosition already on
 * the object and re-arms the trigger. CheckRidingObject copies the switch's current local position
 * back into _switchPostion. UpdateForm turns the switch to face the move direction.
 */
using UnityEngine;

/// <summary>
/// ボタンを押したら移動する床.
/// </summary>
public class SwitchMoveFloor : MoveFloor {

    /// <summary>
    /// スイッチボタンの場所.
    /// </summary>
    [SerializeField]
    [Header("押したら動く床")]
    Vector3 _switchPostion;

    /// <summary>
    /// 移動する距離.
    /// </summary>
    [SerializeField]
    Vector3 _moveDistance;

    /// <summary>
    /// 移動にかかる時間.
    /// </summary>
    [SerializeField]
    float _moveTime;

    /// <summary>
    /// スイッチを押すことができるかどうか.
    /// </summary>
    bool _canSwitch;


    public override void Init(StageData.ObjectData objectData) {
        base.Init(objectData);
        GetSwitch().transform.localPosition = _switchPostion;

        // 移動床からTweenPostionを消す
        if (gameObject.GetComponent<TweenPosition>()) {
            Destroy(gameObject.GetComponent<TweenPosition>());
        }

        _canSwitch = true;
    }

    protected override void OnTriggerEnterPlayer(Player player) {
        if (!_canSwitch) {
            return;
        }

        _canSwitch = false;
        // The destination is relative to the position at trigger time. For example, (0,0,10) plus
        // (0,3,0) gives (0,3,10).
        var destPosition = transform.localPosition + _moveDistance;
        TweenPosition tweenPosition = TweenPosition.Begin(gameObject, _moveTime, destPosition);
        // With ignoreTimeScale off, the slide follows Time.timeScale.
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.style = UITweener.Style.Once;
    }

    public override void CheckRidingObject() {
        base.CheckRidingObject();
        _switchPostion = GetSwitch().transform.localPosition;
    }

    public override MapObjectType GetObjectType() {
        return MapObjectType.SwitchMoveFloor;
    }

    public override void UpdateForm() {
        base.UpdateForm();
        AdjustSwitch(_moveDistance);
    }
}
