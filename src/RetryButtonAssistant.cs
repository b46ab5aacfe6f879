/*
 * Hooks the button's click to Retry. After a clear, Retry advances StageNo and moves on; otherwise
 * it replays the current stage. Both paths clear NeetToShowHelp before a fading scene change.
 */
using UnityEngine;

/// <summary>
/// リトライボタンの補助クラス
/// </summary>
public class RetryButtonAssistant : UIButtonAssistant
{
    /// <summary>
    /// Start前に初期化する
    /// </summary>
	protected override void Awake()
    {
        base.Awake();
        EventDelegate.Add(GetComponent<UIButton>().onClick, Retry);
	}

    /// <summary>
    /// リトライ処理
    /// </summary>
    private void Retry()
    {
        if (CacheManager.Instance.IsClear)
        {
            CacheManager.Instance.StageNo++;
            CacheManager.Instance.NeetToShowHelp = false;
            // After the increment, stages 6, 11, 16 and so on, where StageNo - 1 is a multiple of
            // 5, go through the Load scene instead of straight to Game.
            if(CacheManager.Instance.StageNo != 1 && (CacheManager.Instance.StageNo - 1) % 5 == 0)
            {
                SceneManager.Instance.MoveSceneFade("Load");
            }
            else
            {
                SceneManager.Instance.MoveSceneFade("Game");
            }
        }
        else
        {
            CacheManager.Instance.NeetToShowHelp = false;
            SceneManager.Instance.MoveSceneFade("Game");
        }
    }
}
