/*
 * Keeps a play counter and one best score per stage through the inherited Load and Save, where
 * stage 3 uses the key "HIGH_SCORE_KEY_3".
 */
using UnityEngine;
using System;

public class GameDataManager : DataManager<GameDataManager>
{
	/// <summary>
	/// プレイ回数を管理するキー
	/// </summary>
	private const string PLAY_COUNT_KEY = "PLAY_COUNT_KEY";
	private const int PLAY_COUNT_DEFAULT = 0;

	/// <summary>
	/// ハイスコアを管理するキーのフォーマット
	/// </summary>
	private const string HIGH_SCORE_KEY_FORMAT = "HIGH_SCORE_KEY_{0}";
	private const float HIGH_SCORE_DEFAULT = 0.0f;

	/// <summary>
	/// プレイ回数を取得する
	/// </summary>
	public int LoadPlayCount ()
	{
		return Load (PLAY_COUNT_KEY, PLAY_COUNT_DEFAULT);
	}
	
	/// <summary>
	/// プレイ回数を１つ増やす
	/// </summary>
	public void IncreasePlayCount()
	{
		// Caps the counter at 999999999, so the increment never overflows int.
		Save (PLAY_COUNT_KEY, Math.Min (LoadPlayCount () + 1, 999999999));
	}

	/// <summary>
	/// ハイスコアを取得する
	/// </summary>
	public float LoadHighScore(int stageNo)
	{
		return Load (string.Format (HIGH_SCORE_KEY_FORMAT, stageNo), HIGH_SCORE_DEFAULT);
	}

	/// <summary>
	/// ハイスコアを更新する
	/// </summary>
	/// <returns><c>true</c>を返すと更新した<c>false</c>はしていない</returns>
	public bool UpdateHighScore(float score, int stageNo)
	{
		float prevScore = LoadHighScore (stageNo);
		// Stores the larger of the stored and new scores; a new 0.7 over a stored 0.5 saves 0.7
		// and returns true, while an equal score returns false.
		Save (string.Format(HIGH_SCORE_KEY_FORMAT, stageNo), prevScore >= score ? prevScore : score);
        return score > prevScore;
	}
}
