/*
 * After the base setup, adds a click handler that moves to the StageSelect scene with a fade.
 */
using UnityEngine;

/// <summary>
/// ゲームスタートボタンの補助クラス
/// </summary>
public class GameStartButtonAssistant : UIButtonAssistant
{
	/// <summary>
    /// Start前に初期化する
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        EventDelegate.Add(GetComponent<UIButton>().onClick, (() => {
            SceneManager.Instance.MoveSceneFade("StageSelect");
        }));
    }
}
