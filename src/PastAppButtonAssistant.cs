/*
 * Holds a PastApp value set in the Inspector and exposes it read-only; Awake only runs the base
 * UIButtonAssistant setup.
 */
using UnityEngine;

/// <summary>
/// おすすめアプリボタンの補助クラス
/// </summary>
public class PastAppButtonAssistant : UIButtonAssistant {

    /// <summary> 前のアプリ </summary>
    [SerializeField]
    private PastApp _pastApp;

    public PastApp PastApp
    {
        get { return _pastApp; }
    }

    /// <summary>
    /// Start前に初期化する
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }
}
