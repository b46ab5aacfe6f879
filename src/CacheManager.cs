/*
 * Singleton session state holding the current stage, score, clear flag and help flag; Awake keeps
 * only the instance Instance returns and resets the stage and score.
 */
using UnityEngine;

public class CacheManager : SingletonMonoBehaviour<CacheManager> 
{
	/// <summary>
	/// クリアフラグ
	/// </summary>
	public bool IsClear;

	/// <summary>
	/// ステージ番号
	/// </summary>
	public int StageNo;

	/// <summary>
	/// スコア
	/// </summary>
	public float Score;

	/// <summary>
	/// ヘルプの表示が必要かのフラグ
	/// </summary>
	public bool NeetToShowHelp;

	/// <summary>
	/// デバッグ用数値
	/// </summary>
	private int _debugNo = 0;
	public int DebugNo
	{
		get { 
			// Each read advances the counter, so the first read returns 1 and the next returns 2.
			_debugNo ++;
			return _debugNo; 
		}
	}

	void Awake()
	{
		if (this != SingletonMonoBehaviour<CacheManager>.Instance) {
			// Removes only this component, not its GameObject.
			Destroy (this);
			return;
		}

		Refresh ();
	}

	/// <summary>
	/// データの初期化
	/// </summary>
	public void Refresh()
	{
		// IsClear and NeetToShowHelp are left unchanged here.
		Score = 0.0f;
		StageNo = 1;
	}
}
