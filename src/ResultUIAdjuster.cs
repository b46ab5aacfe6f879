/*
 * Repositions and rescales the result screen's background and five buttons to fit the current
 * screen ratio. AdjustUI overrides the UIAdjuster hook: it checks every reference, then takes the
 * iPad or phone offsets from the inherited _isIpad flag. AdJustUI first restores the serialized
 * basis layout through InitTransform, so repeated calls never stack offsets. If the ratio is near
 * the reference it stops there; otherwise it moves each object by an offset divided by the screen
 * rate.
 */
using UnityEngine;

/// <summary>
/// リザルトのUI調整クラス
/// </summary>
public class ResultUIAdjuster : UIAdjuster
{
    /// <summary> リザルト背景 </summary>
    [SerializeField, Header("リザルト")]
    private GameObject _resultBack;

    /// <summary> リトライボタン </summary>
    [SerializeField, Header("ボタン")]
    private GameObject _retryButton;

    /// <summary> 次のレベルへ行くボタン </summary>
    [SerializeField]
    private GameObject _nextLevelButton;

    /// <summary> ツイートボタン </summary>
    [SerializeField]
    private GameObject _tweetButton;

    /// <summary> タイトルへ行くボタン </summary>
    [SerializeField]
    private GameObject _toTitleButton;

    /// <summary> ステージセレクトへ行くボタン </summary>
    [SerializeField]
    private GameObject _toStageSelectButton;

    /// <summary> リザルトの移動距離Y </summary>
    [SerializeField]
    private float _resultBackMoveDistanceY = 40f;
    /// <summary> リザルトの移動距離Y（Ipad） </summary>
    [SerializeField]
    private float _resultBackMoveDistanceYIPad = -40f;
    /// <summary> リザルトの初期値Y </summary>
    [SerializeField]
    private float _resultBackBaisisY = 50.0f;

    /// <summary> ボタンの移動距離 </summary>
    [SerializeField]
    private Vector2 _buttonMoveDistance = new Vector2(0f, 14f);
    /// <summary> ボタンの移動距離(Ipad) </summary>
    [SerializeField]
    private Vector2 _buttonMoveDistanceIpad = new Vector2(15f, -70f);

    /// <summary> リトライボタン、次のレベルへ行くボタンの初期値Y </summary>
    [SerializeField]
    private float _retryButtonBasisY = 11f;
    /// <summary> サイドボタンの初期値X </summary>
    [SerializeField]
    private float _sideButtonBasisX = 230f;
    /// <summary> サイドの上側ボタンの初期値Y </summary>
    [SerializeField]
    private float _sideTopButtonBasisY = 90f;
    /// <summary> サイドの下側ボタンの初期値Y </summary>
    [SerializeField]
    private float _sideBottomButtonBasisY = -20f;

    /// <summary>
    /// UIを調整する
    /// </summary>
    protected override void AdjustUI()
    {
        base.AdjustUI();
        // If any one reference is missing, the method logs and skips the whole layout, because
        // every method below touches all six objects.
        if (!_retryButton || !_nextLevelButton || !_tweetButton || !_toTitleButton || !_toStageSelectButton || !_resultBack)
        {
            Debug.Log("ResultUIAdjusterにUIが設定されていない！");
            return;
        }

        if (_isIpad)
        {
            AdJustUI(true, _buttonMoveDistanceIpad, _resultBackMoveDistanceYIPad);
        }
        else
        {
            AdJustUI(false, _buttonMoveDistance, _resultBackMoveDistanceY);
        }
    }

    /// <summary>
    /// Uiの調整をする
    /// </summary>
    private void AdJustUI(bool isIpad, Vector2 buttonMoveDistance, float resultBackMoveDistanceY)
    {
        InitTransform();

        // Rates of 0.97 and up keep the basis layout. Below that, dividing by the rate makes the
        // offsets grow as the rate falls: at 0.8 the phone background moves 40 × 1.25 = 50.
        float uiScaleRate = ValueData.GetScreenSizeRate(ValueData.SCREEN_SIZE_640_1136);
        // 画面比率が同じのはやらない
        if (uiScaleRate >= 0.97f) return;

        _resultBack.transform.addLocalPositionY(resultBackMoveDistanceY * (1f / uiScaleRate));

        // iPad buttons keep unit scale and get 5% more vertical offset. Phone buttons shrink to
        // the rate squared and get 85% of the offset, so at 0.8 the scale is 0.64 and the retry
        // button moves 14 × 1.25 × 0.85 ≈ 14.9.
        float buttonScaleRate = 1f;
        float addRateY = 1.05f;
        if (!isIpad)
        {
            buttonScaleRate = uiScaleRate * uiScaleRate;
            addRateY = 0.85f;
        }

        // いろんなボタンを整える
        AdJustButton(_retryButton, buttonMoveDistance, uiScaleRate, buttonScaleRate, new Vector2(0f, addRateY));
        AdJustButton(_nextLevelButton, buttonMoveDistance, uiScaleRate, buttonScaleRate, new Vector2(0f, addRateY));
        // addRate.x moves the right-hand tweet button by +x and the left-hand title and
        // stage-select buttons by -x; the centre buttons use 0, so they never move sideways.
        AdJustButton(_tweetButton, buttonMoveDistance, uiScaleRate, buttonScaleRate, new Vector2(1f, 1f));
        AdJustButton(_toTitleButton, buttonMoveDistance, uiScaleRate, buttonScaleRate, new Vector2(-1f, 1f));
        AdJustButton(_toStageSelectButton, buttonMoveDistance, uiScaleRate, buttonScaleRate, new Vector2(-1f, 1f));
        
        // On phones, the stage-select button is restacked above the already adjusted title button.
        // The gap is the basis gap of 90 - (-20) = 110 times its scale, which is 70.4 at scale
        // 0.64, so this step must come after the title button's adjustment.
        if (!isIpad)
        {
            // ステージセレクトボタンはタイトルボタンをもとに位置を決定する
            float basisHeight = _sideTopButtonBasisY - _sideBottomButtonBasisY;
            float differenceHeight = basisHeight * _toStageSelectButton.transform.localScale.x;
            float stageSelectButtonHeight = _toTitleButton.transform.localPosition.y + differenceHeight;
            _toStageSelectButton.transform.setLocalPositionY(stageSelectButtonHeight);
        }
    }

    /// <summary>
    /// ボタンの座標とサイズを調整する
    /// </summary>
    private void AdJustButton(GameObject button, Vector2 buttonMoveDistance, float uiScaleRate, float buttonScaleRate, Vector2 addRate)
    {
        button.transform.addLocalPositionX(buttonMoveDistance.x * (1f / uiScaleRate) * addRate.x);
        button.transform.addLocalPositionY(buttonMoveDistance.y * (1f / uiScaleRate) * addRate.y);
        // Scale is set outright rather than multiplied, so the result depends only on the values
        // InitTransform wrote.
        button.transform.localScale = new Vector3(buttonScaleRate, buttonScaleRate, buttonScaleRate);
    }

    /// <summary>
    /// ボタンの座標を初期化する
    /// </summary>
    private void InitTransform()
    {
        _resultBack.transform.setLocalPositionY(_resultBackBaisisY);
        InitButton(_retryButton, 0f, _retryButtonBasisY);
        InitButton(_nextLevelButton, 0f, _retryButtonBasisY);
        InitButton(_tweetButton, _sideButtonBasisX, _sideBottomButtonBasisY);
        InitButton(_toTitleButton, -_sideButtonBasisX, _sideBottomButtonBasisY);
        InitButton(_toStageSelectButton, -_sideButtonBasisX, _sideTopButtonBasisY);
    }

    /// <summary>
    /// ボタンの座標とサイズを初期化する
    /// </summary>
    private void InitButton(GameObject button, float x, float y)
    {
        button.transform.localPosition = new Vector3(x, y, 0f);
        button.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
