/*
 * Computes the player's next world position from its current transform, which is only read here,
 * never moved. X follows the horizontal drag of the pointer, and Z advances at GameManager's
 * PlayerSpeed. Y integrates PlayerController's gravity in fixed time steps, after which a ground
 * sweep may snap it to zero. Static fields carry the previous touch point and any leftover time
 * between calls. X and Z are computed before Y, and PlayerController's OutsideForce is added last,
 * scaled by frame time.
 */
using UnityEngine;


public static class PlayerPositionCalculator
{
    private static Player _player = null;
    /// <summary>
    /// Pointer world position from the previous call; X motion is the difference from this point.
    /// </summary>
    private static Vector3 _beforeTouchPoint = default(Vector3);
    private const float VELOCITY_Y_CHANGE_SPAN = 0.005f;
    /// <summary>
    /// Time not yet consumed by CalcPosY's fixed steps, carried over to the next call.
    /// </summary>
    private static float _velocityYChangeLimit = 0f;
    private static Vector3 _movePoint = default(Vector3);


    // ========================================
    // The public method.
    // ========================================

    public static Vector3 Calc (Player player)
    {
        _player = player;
        _movePoint = _player.transform.position;

        // X 座標の算出を行う。

        CalcPosX();

        // Z 座標の算出を行う。

        CalcPosZ();

        // Y 座標の算出。
        // X、Z 座標の移動を行ってから実行しないと、地上判定が出来ない。

        CalcPosY();

        // ステージ外への誘導処理を行う。
        _movePoint += (SingletonMonoBehaviour<PlayerController>.Instance.OutsideForce * Time.deltaTime);


        return _movePoint;
    }


    // ========================================
    // The private method.
    // ========================================

    static void CalcPosX ()
    {
        // ゴール時は動けなくなる。
        if (SingletonMonoBehaviour<GameManager>.Instance.State == GameState.GameClear) {

            // On clear, X slides 0.1 per call toward zero and snaps to zero inside 0.15, e.g.
            // 0.35, 0.25, 0.15, 0.05, then 0.
            _movePoint.x -= 0.1f * Mathf.Sign(_movePoint.x);

            if (Mathf.Abs(_movePoint.x) < 0.15f) {

                _movePoint.x = 0f;

            }

            return;

        }

        // 未プレイ時は動けなくなる。
        if (SingletonMonoBehaviour<GameManager>.Instance.State != GameState.Playing) {

            return;

        }

        // プレイアブル領域をドラッグしていない時は操縦出来ない。
        if(!SingletonMonoBehaviour<FallThroughCatcher>.Instance.IsDragging) {

            SingletonMonoBehaviour<PlayerController>.Instance.IsControlling = false;

        }

        // タッチしている地点を取得する。
        Vector3 touchPoint = Input.mousePosition;
        // Setting the depth to the camera-to-player distance makes ScreenToWorldPoint land on the
        // player's Z plane.
        touchPoint.z = _player.transform.position.z - Camera.main.transform.position.z;
        touchPoint = Camera.main.ScreenToWorldPoint(touchPoint);

        // 毎フレームのタッチ位置の変化を X 座標に適用する。
        // ただし、座標の同期処理が完了していない時は値が変化しないように固有の処理をする。
        if (SingletonMonoBehaviour<PlayerController>.Instance.IsControlling) {

            // Pointer movement is scaled by 1.1, so a 2-unit drag moves the player 2.2.
            _movePoint.x += (touchPoint.x - _beforeTouchPoint.x) * 1.1f;

        } else {

            // The first dragging frame only sets IsControlling and stores the touch point, so a
            // stale _beforeTouchPoint never causes a jump.
            if(SingletonMonoBehaviour<FallThroughCatcher>.Instance.IsDragging) {

                SingletonMonoBehaviour<PlayerController>.Instance.IsControlling = true;

            }

        }

        _beforeTouchPoint = touchPoint;
    }

    static void CalcPosY ()
    {
        // 一定時間ごとに計算する。
        _velocityYChangeLimit += Time.deltaTime;
        // Gravity runs in fixed 0.005-second steps, e.g. a 0.017 s frame runs three steps and
        // carries 0.002 over to the next call.
        while (_velocityYChangeLimit > VELOCITY_Y_CHANGE_SPAN) {

            SingletonMonoBehaviour<PlayerController>.Instance.VelocityY += (SingletonMonoBehaviour<PlayerController>.Instance.GRAVITY * VELOCITY_Y_CHANGE_SPAN);

            // オーバーシュートを避けつつ座標を反映する。
            _movePoint.y += (SingletonMonoBehaviour<PlayerController>.Instance.VelocityY * VELOCITY_Y_CHANGE_SPAN);

            // 一定時間の計算を終了する。
            _velocityYChangeLimit -= VELOCITY_Y_CHANGE_SPAN;

        }

        // 段差等を考慮する為に、移動範囲全体で地上判定を行う。
        if (IsGrounded()) {

            // Landing clears the velocity and the leftover time and puts Y on the ground plane at
            // zero.
            SingletonMonoBehaviour<PlayerController>.Instance.VelocityY = 0f;
            _velocityYChangeLimit = 0f;
            _movePoint.y = 0f;

        }

        // ゴール時は落下しない。
        if (SingletonMonoBehaviour<GameManager>.Instance.State == GameState.GameClear) {

            _movePoint.y = Mathf.Max(0f, _movePoint.y);

        }
    }

    /// <summary>
    /// Samples Player.IsGrounded from the current X toward the target X in 0.5 steps and stops at
    /// the first miss. E.g. a +1.2 move checks offsets 0, 0.5, 1.0 and 1.2.
    /// </summary>
    static bool IsGrounded ()
    {
        // 上向き移動の場合は多くの処理をスキップする。
        if (_movePoint.y > 0f || SingletonMonoBehaviour<PlayerController>.Instance.VelocityY > 0f) {

            // Anything rising or above ground counts as airborne without sampling.
            return false;

        }

        // X 方向の移動量を取得する。
        float wideX = _movePoint.x - _player.transform.position.x;


        // ---------------------------
        // 地上判定の処理。
        // ---------------------------

        // 移動量分の全地点で地上判定が出来れば地上に居ると判定する。
        float detectX = 0f;
        bool isGrounded = true;
        do {

            isGrounded = isGrounded && _player.IsGrounded(_player.transform.position.x + detectX);

            if (!isGrounded) {

                // While falling outside GameClear, X is pinned to the first unsupported point, so
                // the player drops there.
                if (_movePoint.y < 0f) {
                    if (SingletonMonoBehaviour<GameManager>.Instance.State != GameState.GameClear) {

                        // 地上では無い場合は画面外に飛ばされない様にする。
                        _movePoint.x = _player.transform.position.x + detectX;

                    }
                }

            }

            // 地上判定は全て完了しているので、終了する。
            if(detectX == wideX) {

                // Exact equality works because Min and Max clamp detectX to exactly wideX; a zero
                // move stops after one check.
                break;

            }

            // 判定位置を移動先に向けて 0.5 ずつ進める。
            if (wideX > 0f) {

                detectX = Mathf.Min(wideX, detectX + 0.5f);

            } else {

                detectX = Mathf.Max(wideX, detectX - 0.5f);

            }

        } while(isGrounded);

        return isGrounded;
    }

    static void CalcPosZ ()
    {
        // Forward motion continues during GameClear as well as Playing.
        if (SingletonMonoBehaviour<GameManager>.Instance.State != GameState.Playing && SingletonMonoBehaviour<GameManager>.Instance.State != GameState.GameClear) {

            return;

        }

        // PlayerSpeed is applied per second through Time.deltaTime.
        _movePoint.z += SingletonMonoBehaviour<GameManager>.Instance.PlayerSpeed * Time.deltaTime;
    }
}
