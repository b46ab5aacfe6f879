/*
 * Hides this help object and asks AdManager to update the ad for the loaded scene, passing false.
 * This runs either from the close button's OnClick or when FallThroughCatcher raises onPressEnd.
 * Start adds that subscription and nothing removes it.
 */
using UnityEngine;

/// <summary>
/// タイトルヘルプクラス
/// </summary>
public class TitleHelp : MonoBehaviour
{
    /// <summary>
    /// 初回フレーム開始前に初期化する
    /// </summary>
    private void Start()
    {
        SingletonMonoBehaviour<FallThroughCatcher>.Instance.onPressEnd += () =>
        {
            gameObject.SetActive(false);
            AdManager.Instance.UpdateAdWithScene(Application.loadedLevel, false);
        };
    }

    /// <summary>
    /// 閉じるボタン押したときの処理
    /// </summary>
    public void OnClick()
    {
        gameObject.SetActive(false);
        AdManager.Instance.UpdateAdWithScene(Application.loadedLevel, false);
    }
}
