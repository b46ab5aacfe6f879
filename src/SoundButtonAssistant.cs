/*
 * One of a pair of buttons, where only one is active at a time. A click saves this button's
 * _isMuteButton value as the mute setting, hides this button and shows the other. Start keeps a
 * button visible only when the saved setting differs from the value it would save.
 */
using UnityEngine;

/// <summary>
/// サウンドボタンの補助クラス
/// </summary>
public class SoundButtonAssistant : UIButtonAssistant
{
    /// <summary> もう片方のボタン </summary>
    [SerializeField]
    private GameObject _anotherButton;

    [SerializeField]
    private bool _isMuteButton;

    /// <summary>
    /// Start前に初期化する
    /// </summary>
    protected override void Awake()
    {
        EventDelegate.Add(GetComponent<UIButton>().onClick, (() =>
        {
            SettingDataManager.Instance.SaveIsMute(_isMuteButton);
            gameObject.SetActive(false);
            _anotherButton.SetActive(true);
        }));
        base.Awake();
    }

    /// <summary>
    /// 初回フレーム開始前に初期化する
    /// </summary>
    private void Start()
    {
        gameObject.SetActive(SettingDataManager.Instance.LoadIsMute() != _isMuteButton);
    }
}
