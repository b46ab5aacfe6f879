/*
 * A floor that launches a grounded player once. Init sets up a tween on the first child that rises
 * one unit over JUMP_DURATION after JUMP_DELAY. It also switches colliders on unless the floor is
 * marked fake. When a grounded player collides, the floor disables its own collider and the
 * child's, calls the controller's Jump and plays the tween. When the tween finishes the colliders
 * come back, but _canJump stays false, so the jump fires only once per Init.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跳ねる床.
/// </summary>
public class JumpFloor : Floor {

    /// <summary>
    /// Both timings shrink with game speed. At GameSpeed 2 the duration is 0.15 and the delay is
    /// 0.005.
    /// </summary>
    float JUMP_DURATION { get { return 0.3f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed; } }
    float JUMP_DELAY { get { return 0.01f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed; } }

    /// <summary>
    /// 跳ねた時にでるやつ.
    /// </summary>
    TweenPosition jumpTween;

    bool _canJump = true;

    [SerializeField]
    bool _isFake;


    public override void Init(StageData.ObjectData objectData) {
        base.Init(objectData);
        // A fake floor has no collision and can never launch the player.
        _canJump = !_isFake;
        gameObject.GetComponent<Collider>().enabled = !_isFake;
        gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = !_isFake;
        jumpTween = gameObject.transform.GetChild(0).GetComponent<TweenPosition>();
        // The rise target is taken from the child's current local position, so it is one unit
        // above wherever the child sits during Init.
        var to = jumpTween.gameObject.transform.localPosition;
        to.y += 1;
        jumpTween.from = jumpTween.transform.localPosition;
        jumpTween.to = to;
        jumpTween.duration = JUMP_DURATION;
        jumpTween.delay = JUMP_DELAY;
        jumpTween.enabled = false;
    }

    /// <summary>
    /// ステージ作成時に床の位置を設定.
    /// </summary>
    protected override void SetChildPosition() {
        // No pieces are recorded, so CheckRidingObject samples a single rider flag at the floor's
        // own position.
        _childPostionList = new List<Vector3>();
    }

    /// <summary>
    /// 跳ねる床の情報取得.
    /// </summary>
    public override MapObjectType GetObjectType() {
        return MapObjectType.JumpFloor;
    }

    /// <summary>
    /// プレイヤーが衝突した時
    /// </summary>
    protected override void OnCollisionEnterPlayer(Player player) {
        if (!_canJump) {
            return;
        }

        if (!player.IsGrounded()) {
            return;
        }

        _canJump = false;
        // The colliders stay off while the tween plays. EventDelegate.Set replaces any earlier
        // finish callback with the one that switches them back on.
        gameObject.GetComponent<Collider>().enabled = false;
        gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = false;
        SingletonMonoBehaviour<PlayerController>.Instance.Jump();
        jumpTween.enabled = true;
        jumpTween.ResetToBeginning();
        EventDelegate.Set(jumpTween.onFinished, () => {
            gameObject.GetComponent<Collider>().enabled = true;
            gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = true;
        });
    }
}
