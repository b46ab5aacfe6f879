/*
 * Makes a floor fall after the player touches it. The first player collision starts a countdown of
 * FALL_DELAY seconds. Once the countdown runs out, each Update adds gravity to a speed and moves
 * either the single child renderer or the whole object along local Y by that speed. Init resets
 * this state and re-centres the renderer, so a reused instance starts level again.
 */
using UnityEngine;

/// <summary>
/// 落ちる床.
/// </summary>
public class FallFloor : Floor {

    /// <summary>
    /// 床が落ちるまでの時間.
    /// </summary>
    float FALL_DELAY { get { return 0.07f / SingletonMonoBehaviour<GameManager>.Instance.GameSpeed; } }

    /// <summary>
    /// 落ちているかどうか.
    /// </summary>
    bool _isFalling = false;

    /// <summary>
    /// 落ち始めるまでの時間.
    /// </summary>
    float _fallLimit = 0;

    /// <summary>
    /// 獲得速度.
    /// </summary>
    float _velocityY = 0;

    /// <summary>
    /// 床が落ち始めた時に消すオブジェクト.
    /// </summary>
    protected GameObject _rendererObject;


    public override void Init(StageData.ObjectData objectData) {
        base.Init(objectData);
        SetCollider(gameObject, true);
        _isFalling = false;
        _fallLimit = 0;
        _velocityY = 0;

        // Only a floor with exactly one child gets a separate renderer. It is moved back to the
        // centre because an earlier fall may have shifted it.
        if (transform.childCount == 1) {
            _rendererObject = transform.GetChild(0).gameObject;
            _rendererObject.transform.localPosition = Vector3.zero;
        }
    }


    protected override void OnCollisionEnterPlayer(Player player) {
        if (_isFalling) {
            return;
        }

        _isFalling = true;
        // The delay is read at touch time. For example, at GameSpeed 2 it is 0.07 / 2 = 0.035
        // seconds.
        _fallLimit = FALL_DELAY;
    }


    protected override void Update() {
        base.Update();
        if (!_isFalling) {
            return;
        }

        _fallLimit -= Time.deltaTime;
        if (_fallLimit > 0) {
            return;
        }

        // Without a renderer child the whole object falls, so its own colliders and its children's
        // are switched off. With a renderer child only the visual falls and the colliders stay
        // active.
        if (_rendererObject == null) {
            Fall(gameObject);
            SetCollider(gameObject, false);
        } else {
            Fall(_rendererObject);
        }
    }

    protected void Fall(GameObject target) {
        // The speed accumulates every frame, so the motion accelerates: v += GRAVITY·dt, then y +=
        // v·dt.
        _velocityY += SingletonMonoBehaviour<PlayerController>.Instance.GRAVITY * Time.deltaTime;
        target.transform.addLocalPositionY(_velocityY * Time.deltaTime);
    }

    /// <summary>
    /// 状態によってコライダーをオンオフにする
    /// </summary>
    private void SetCollider(GameObject target, bool enabled) {
        // Recurses through every descendant, so nested colliders switch together.
        foreach (var collider in target.GetComponents<Collider2D>()) {
            collider.enabled = enabled;
        }
        foreach (Transform child in target.transform) {
            SetCollider(child.gameObject, enabled);
        }
    }
}
