/*
 * Slides a unit of stage buttons between two pages with a TweenPosition and shows only the arrow
 * that leads to the other page. Start picks the page from CacheManager's StageNo. MoveLeft and
 * MoveRight play the tween backward or forward and swap the arrows. Update blinks both arrows by
 * toggling sprite pairs every 0.3 seconds.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトパネルクラス
/// </summary>
public class StageSelectPanel : MonoBehaviour
{
    /// <summary> ボタンのいくつかをまとめた親 </summary>
    [SerializeField]
    private GameObject _buttonUnit;
    /// <summary> 左矢印のボタン。Inspectorで登録必要 </summary>
    [SerializeField]
    private GameObject _leftBttuon;
    /// <summary> 右矢印のボタン。Inspectorで登録必要 </summary>
    [SerializeField]
    private GameObject _rightButton;

    /// <summary> 矢印のアニメーション時間 </summary>
    private float _animationTime;
    private void Start()
    {
        // Stage numbers 4 and up start on the forward page. A zero duration makes the tween jump
        // there at once instead of animating from the first page.
        _leftBttuon.SetActive(CacheManager.Instance.StageNo >= 4);
        _rightButton.SetActive(!_leftBttuon.activeSelf);
        if (_leftBttuon.activeSelf)
        {
            _buttonUnit.GetComponent<TweenPosition>().duration = 0f;
            _buttonUnit.GetComponent<TweenPosition>().PlayForward();
        }
    }

    void Update()
    {
        _animationTime += Time.deltaTime;
        if (_animationTime < 0.3f)
        {
            return;
        }
        _animationTime = 0f;

        // Both arrows switch together, keyed only on the right arrow's sprite, so they show the
        // same frame even while one is hidden.
        if (_rightButton.GetComponent<UISprite>().spriteName == "main_select_btn_right_1")
        {
            _rightButton.GetComponent<UISprite>().spriteName = "main_select_btn_right_2";
            _leftBttuon.GetComponent<UISprite>().spriteName = "main_select_btn_left_2";
        }
        else
        {
            _rightButton.GetComponent<UISprite>().spriteName = "main_select_btn_right_1";
            _leftBttuon.GetComponent<UISprite>().spriteName = "main_select_btn_left_1";
        }
    }

    /// <summary>
    /// ボタンたちを左に移動させる
    /// </summary>
    public void MoveLeft()
    {
        // The duration is reset to 0.2 because Start may have left it at 0 for the instant jump.
        _buttonUnit.GetComponent<TweenPosition>().duration = 0.2f;
        _buttonUnit.GetComponent<TweenPosition>().PlayReverse();
        _leftBttuon.SetActive(false);
        _rightButton.SetActive(true);
    }

    /// <summary>
    /// ボタンたちを右に移動させる
    /// </summary>
    public void MoveRight()
    {
        _buttonUnit.GetComponent<TweenPosition>().duration = 0.2f;
        _buttonUnit.GetComponent<TweenPosition>().PlayForward();
        _leftBttuon.SetActive(true);
        _rightButton.SetActive(false);
    }
}
