/*
 * Singleton over RankingPlugin. ShowLeaderBoard opens the native board, then raises
 * OnShowLeaderBoard, which starts with an empty handler so raising it needs no null check.
 */
using UnityEngine;
using System;

public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
    public event Action OnShowLeaderBoard = () => { };

    private RankingPlugin _rankingPlugin;

    void Awake()
    {
		if (this != SingletonMonoBehaviour<RankingManager>.Instance)
		{
			// Later copies destroy only this component, leaving their GameObject in place.
			Destroy(this);
			return;
		}

        _rankingPlugin = gameObject.AddComponent<RankingPlugin>();
        _rankingPlugin.Init();
    }

    public void ShowLeaderBoard()
    {
        _rankingPlugin.ShowLeaderBoard();
        OnShowLeaderBoard();
    }

    public void ReportScore(string rankingKey, int currentScore)
    {
       _rankingPlugin.ReportScore(rankingKey, currentScore);
    }
}
