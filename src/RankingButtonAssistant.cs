/*
 * After the base setup, a click calls RankingManager's ShowLeaderBoard; the component keeps no
 * state of its own.
 */
using UnityEngine;

/// <summary>
/// ランキングボタンの補助クラス
/// </summary>
public class RankingButtonAssistant : UIButtonAssistant
{
    /// <summary>
    /// Start前に初期化する
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        EventDelegate.Add(GetComponent<UIButton>().onClick, ShowRanking);
    }

    /// <summary>
    /// ランキングを表示する。
    /// </summary>
    void ShowRanking()
    {
        RankingManager.Instance.ShowLeaderBoard();
    }
}
