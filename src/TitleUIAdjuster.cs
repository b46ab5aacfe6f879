/*
 * Places the title screen's back layer and bottom button row for the current screen ratio. It uses
 * the 640×1136 rate for the back layer and the 640×960 rate for the buttons.
 */
using UnityEngine;

/// <summary>
/// タイトル調整クラス
/// </summary>
public class TitleUIAdjuster : UIAdjuster
{
    /// <summary> 一番下にあるボタン達 </summary>
    [SerializeField]
    private GameObject _bottomButtons;

    /// <summary> 一番下のレイヤー(ぼかしの奥に描画) </summary>
    [SerializeField]
    private GameObject _back3;

    /// <summary> 下ボタン移動値 </summary>
    [SerializeField]
    private float _bottomButtonMoveDistance = 300f;

    /// <summary> 背景移動距離Y </summary>
    [SerializeField]
    private float _back3MoveDistance = 3f;

    /// <summary> 下Yボタンデフォルト位置 </summary>
    [SerializeField]
    private float _bottomButtonsBaisisY = 51f;

    /// <summary>
    /// 初回フレーム再生前に初期化する
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 画面のサイズによってUIを調整する
    /// </summary>
    protected override void AdjustUI()
    {
        base.AdjustUI();
        if (!_bottomButtons || !_back3)
        {
            Debug.Log("TitleUIAdjusterにUIが設定されていない！");
            return;
        }

        float uiScaleRate = ValueData.GetScreenSizeRate(ValueData.SCREEN_SIZE_640_1136);

        // The back layer's Y is set to 1 - (1/rate - 1) × _back3MoveDistance; rate 0.8 gives 1 -
        // 0.25 × 3 = 0.25.
        var back3MoveDistance = (1f - (((1f / uiScaleRate) - 1f) * _back3MoveDistance));
        _back3.transform.setLocalPositionY(back3MoveDistance);

        _bottomButtons.transform.setLocalPositionY(_bottomButtonsBaisisY);

        // The buttons first return to their basis height. The offset term is 1/rate - 1 for the
        // 640×960 rate, and the distance times that term is added only when it is zero or
        // negative, that is at a rate of 1 or more: rate 1.25 adds 300 × -0.2 = -60.
        var bottomButtonMoveDistance = ((1f / ValueData.GetScreenSizeRate(ValueData.SCREEN_SIZE_640_960)) - 1f);

        // 16:9の画面のときはいじらない
        if(0 >= bottomButtonMoveDistance)
        {
            _bottomButtons.transform.addLocalPositionY(_bottomButtonMoveDistance * bottomButtonMoveDistance);
        } 
    }
}
