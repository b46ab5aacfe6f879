/*
 * Singleton owning the CommonNativePlugin whose Android object the other plugins call through
 * CommonAndroidPlugin. On each level load it sends analytics tags: a start tag plus a
 * stage-numbered tag for GAME, and for RESULT it increments the stored play count and reports
 * milestone counts. After that it refreshes ads for the loaded level once SceneManager's
 * TitleCount is nonzero. Purchase and review calls are passed through to the plugin.
 */
using UnityEngine;

public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager>
{
    private CommonNativePlugin _commonNativePlugin;

    /// <summary>
    /// Only usable after Awake has created the plugin on the singleton instance; before that the
    /// backing field is null.
    /// </summary>
    public AndroidJavaObject CommonAndroidPlugin { get { return _commonNativePlugin.AndroidPlugin; } }

    private void Awake()
    {
		if (this != SingletonMonoBehaviour<CommonNativeManager>.Instance)
		{
            Destroy(gameObject);
			return;
		}

        _commonNativePlugin = gameObject.AddComponent<CommonNativePlugin>();
        _commonNativePlugin.Init();
    }

    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("OnLevelWasLoaded + " + level);

        if (level == SceneNo.GAME) //StartGameNoActiveBoard	ゲーム開始	No以下記号の意味変わるので注意
        {
            _commonNativePlugin.ReportToFlurry("T_GAME_START");
			_commonNativePlugin.ReportToFlurry(string.Format("T_GAME_START:Lv{0}", GameCalculator.GetStageNo()));
        }
        else if (level == SceneNo.RESULT)	//StartResult	リザルト開始
        {
            // プレイカウント計算
            GameDataManager.Instance.IncreasePlayCount();
            // Must run after IncreasePlayCount so the milestone check sees the count that includes
            // this result.
            ReportPlayCountToFlurryIfneeded();
        }

        // While TitleCount is 0 no ad refresh happens here; AdManager.Start applies the first
        // scene's ads itself.
        if (SingletonMonoBehaviour<SceneManager>.Instance.TitleCount != 0)
        {
            AdManager.Instance.UpdateAdWithScene(level);
        }
    }

    private void ReportPlayCountToFlurryIfneeded()
    {
        int count = SingletonMonoBehaviour<GameDataManager>.Instance.LoadPlayCount();

        // Example: counts 1 to 10 are each reported, 35 is skipped, 40 and 300 are reported, 350
        // is skipped, and nothing above 100000 is reported.
        if (count <= 10)
        {
            // 1_10
            _commonNativePlugin.ReportToFlurry(string.Format("PLAY_COUNT:{0}", count));
        }
        else if (count <= 100 && (count % 10) == 0)
        {
            // 10_100
            _commonNativePlugin.ReportToFlurry(string.Format("PLAY_COUNT:{0}", count));
        }
        else if (count <= 1000 && (count % 100) == 0)
        {
            // 100_1000
            _commonNativePlugin.ReportToFlurry(string.Format("PLAY_COUNT:{0}", count));
        }
        else if (count <= 10000 && (count % 1000) == 0)
        {
            // 1000_10000
            _commonNativePlugin.ReportToFlurry(string.Format("PLAY_COUNT:{0}", count));
        }
        else if (count <= 100000 && (count % 10000) == 0)
        {
            // 10000_100000
            _commonNativePlugin.ReportToFlurry(string.Format("PLAY_COUNT:{0}", count));
        }
    }

    /// <summary>
    /// リネーム前のアイテムは
    /// 0 : chibicrashers_item1
    /// 1 : chibicrashers_item2
    /// リネーム後
    /// 2 : chibicrashers_item_nohp_1day
    /// </summary>
    /// <param name="id"></param>
    public void ShowAppStoreInApp(int id)
    {
        _commonNativePlugin.ShowAppStoreInApp(id);
    }

	public void ShowReviewPopUp()
	{
		_commonNativePlugin.ShowReviewPopUp();
	}
}
