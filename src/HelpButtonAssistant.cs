/*
 * After the base setup, a click asks AdManager to hide the ad and then activates the help panel
 * object set in the Inspector, in that order.
 */
using UnityEngine;

/// <summary>
/// ヘルプボタンの補助クラス
/// </summary>
public class HelpButtonAssistant : UIButtonAssistant
{
    /// <summary> ヘルプパネル </summary>
    [SerializeField]
    private GameObject _help;

    /// <summary>
    /// Start前に初期化する
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        EventDelegate.Add(GetComponent<UIButton>().onClick, ShowHelp);
    }

    /// <summary>
    /// ヘルプを表示する
    /// </summary>
    private void ShowHelp()
    {
        AdManager.Instance.HideAd();
        _help.SetActive(true);
    }
}
