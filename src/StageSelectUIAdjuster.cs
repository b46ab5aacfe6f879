/*
 * Sets the top, centre and bottom panels of the stage-select screen to serialized starting
 * heights, with separate values for iPad, and applies the iPad scale. On phones with a rate below
 * 0.87 it then lifts all three panels by the same amount. Heights and scales are set absolutely
 * before any offset, so repeated calls give the same layout.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトのUI調整クラス
/// </summary>
public class StageSelectUIAdjuster : UIAdjuster
{
    /// <summary> 上のパネル </summary>
    [SerializeField]
    private GameObject _topPanel;
    /// <summary> 中央のパネル </summary>
    [SerializeField]
    private GameObject _centerPanel;
    /// <summary> 下のパネル </summary>
    [SerializeField]
    private GameObject _bottomPanel;

    /// <summary> パネル群の移動地 </summary>
    [SerializeField]
    private float _panelMoveDistance = 80f;

    /// <summary> パネル群の拡大率（Ipad版） </summary>
    [SerializeField]
    private float _panelScaeliPad = 1f;

    /// <summary> 上のパネルの初期値Y </summary>
    [SerializeField]
    private float _topPanelInitialY = -212f;
    /// <summary> 上のパネルの初期値Y（Ipad版） </summary>
    [SerializeField]
    private float _topPanelInitialYIpad = -100f;
    /// <summary> 中央のパネルの初期値Y </summary>
    [SerializeField]
    private float _centerPanelInitialY = 205f;
    /// <summary> 中央のパネルの初期値Y（Ipad版） </summary>
    [SerializeField]
    private float _centerPanelInitialYIpad = 92f;
    /// <summary> 下のパネルの初期値Y </summary>
    [SerializeField]
    private float _bottomPanelInitialY = 205f;
    /// <summary> 下のパネルの初期値Y（Ipad版） </summary>
    [SerializeField]
    private float _bottomPanelInitialYIpad = 92f;

    /// <summary>
    /// 画面のサイズによってUIを調整する
    /// </summary>
    protected override void AdjustUI()
    {
        base.AdjustUI();
        // The centre panel is not checked here but is used below, so it must be assigned too.
        if (!_topPanel || !_bottomPanel)
        {
            Debug.Log("StageSelectUIAdjusterにUIが設定されていない！");
            return;
        }

        float uiScaleRate = ValueData.GetScreenSizeRate(ValueData.SCREEN_SIZE_640_1136);

        _topPanel.transform.setLocalPositionY(_isIpad ? _topPanelInitialYIpad : _topPanelInitialY);
        _centerPanel.transform.setLocalPositionY(_isIpad ? _centerPanelInitialYIpad : _centerPanelInitialY);
        _bottomPanel.transform.setLocalPositionY(_isIpad ? _bottomPanelInitialYIpad : _bottomPanelInitialY);

        // The scale is _panelScaeliPad on iPad and 1 elsewhere, set outright so it never
        // accumulates.
        float addRateForIpad = _isIpad ? _panelScaeliPad : 1f;
        _topPanel.transform.localScale = Vector3.one * addRateForIpad;
        _centerPanel.transform.localScale = Vector3.one * addRateForIpad;
        _bottomPanel.transform.localScale = Vector3.one * addRateForIpad;

        // 16:9の場合は全体的に移動しない
        if (uiScaleRate >= 0.87f)
        {
            // Rates of 0.87 and up keep the starting heights.
            return;
        }

        // パネルを全体的に移動させる
        if (!_isIpad)
        {
            // The lift is the move distance times the rate, so it shrinks as the rate drops: rate
            // 0.8 lifts 80 × 0.8 = 64. iPad gets no lift, even below 0.87.
            _topPanel.transform.addLocalPositionY(_panelMoveDistance * uiScaleRate);
            _centerPanel.transform.addLocalPositionY(_panelMoveDistance * uiScaleRate);
            _bottomPanel.transform.addLocalPositionY(_panelMoveDistance * uiScaleRate);
        }
    }
}
