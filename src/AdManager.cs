/*
 * Singleton that chooses which ads each scene number gets and forwards that choice to an AdPlugin
 * it creates on its own GameObject. Awake keeps only the singleton instance and initializes the
 * plugin. Start hooks the plugin into RankingManager's leaderboard event, then calls
 * OnInitNative("false") directly, which clears the reviewing flag and applies the current scene's
 * ads with splash suppressed. UpdateAdWithScene may show a splash ad, then sends the scene number
 * to the native side. Every public entry returns early when the plugin was never created, as on a
 * destroyed duplicate.
 */
using System.Collections.Generic;
using UnityEngine;

// 利用可能広告
// スプラッシュ(i), バナー(t, b), 長方形(t, b)

public class AdManager : SingletonMonoBehaviour<AdManager>
{
	private enum AdTypeWithScene
	{
		Banner,
		Rectangle,
		Splash,
	}

	private AdPlugin _adPlugin;

	/// <summary>
	/// Scene numbers missing from this table make UpdateAdWithScene return before any native call;
	/// HIDE_AD_NO maps to an empty list, so it reaches updateAd with no splash.
	/// </summary>
	private static readonly Dictionary<int, List<AdTypeWithScene>> ENABLE_AD_WITH_SCENE_DICT = new Dictionary<int, List<AdTypeWithScene>>()
	{
		{ SceneNo.TITLE, new List<AdTypeWithScene>(){ AdTypeWithScene.Banner, AdTypeWithScene.Splash } },
		{ SceneNo.STAGE_SELECT, new List<AdTypeWithScene>(){ AdTypeWithScene.Banner, AdTypeWithScene.Splash } },
		{ SceneNo.LOAD, new List<AdTypeWithScene>(){ AdTypeWithScene.Banner, AdTypeWithScene.Rectangle } },
        { SceneNo.GAME, new List<AdTypeWithScene>(){ AdTypeWithScene.Banner } },
		{ SceneNo.RESULT, new List<AdTypeWithScene>(){ AdTypeWithScene.Splash, AdTypeWithScene.Rectangle }},
        { HIDE_AD_NO, new List<AdTypeWithScene>() },
	};

    /// <summary>
    /// Not a real scene, only a key that HideAd passes through UpdateAdWithScene so the native
    /// updateAd receives 1000.
    /// </summary>
    private const int HIDE_AD_NO = 1000;

    /// <summary>
    /// Starts true and stays true until OnInitNative runs from Start.
    /// </summary>
    private bool _isReviewing = true;
    public bool IsReviewing { get { return _isReviewing; } }

    private void Awake()
    {
		// Later copies destroy their whole GameObject, so only the first instance ever owns an
		// AdPlugin.
		if (this != SingletonMonoBehaviour<AdManager>.Instance)
		{
			Destroy(gameObject);
			return;
		}

        _adPlugin = gameObject.AddComponent<AdPlugin>();
        _adPlugin.Init();
    }

    // Use this for initialization
    void Start()
    {
        if (!_adPlugin)
        {
            return;
        }

        SingletonMonoBehaviour<RankingManager>.Instance.OnShowLeaderBoard += _adPlugin.AddAdToLeaderBoard;

		// Android広告ID受取完了
		OnInitNative("false");
    }

	/// <summary>
	/// Android広告ID取得後
	/// </summary>
	private void OnInitNative(string isReviewing)
	{
		// Only the exact string "true" sets the flag; "false", an empty string or any other text
		// clears it.
		_isReviewing = (isReviewing == "true");

		// canSplash is false so the first ad setup never opens a splash ad, whatever the scene.
		UpdateAdWithScene(Application.loadedLevel, false);
		Debug.Log("OnInitNative : " + _isReviewing);

        if (!_isReviewing)
        {
            CARewardHelper.Init();
        }
	}

    public void UpdateAdWithScene(int sceneNo, bool canSplash = true)
    {
        if (!_adPlugin)
        {
            return;
        }

        if (!ENABLE_AD_WITH_SCENE_DICT.ContainsKey(sceneNo))
        {
            return;
        }

        List<AdTypeWithScene> adTypeList = ENABLE_AD_WITH_SCENE_DICT[sceneNo];

        // Example: entering RESULT from a scene named "Game" with canSplash true shows a splash;
        // the same entry from "Title" or "StageSelect" only updates the native ads.
        if (adTypeList.Contains(AdTypeWithScene.Splash)
            && SingletonMonoBehaviour<SceneManager>.Instance.BeforeSceneName != "Title"
            && SingletonMonoBehaviour<SceneManager>.Instance.BeforeSceneName != "StageSelect"
            && canSplash
            )
        {
            // スプラッシュ表示
            _adPlugin.ShowSplashAd(sceneNo, SingletonMonoBehaviour<GameDataManager>.Instance.LoadPlayCount());
        }

        _adPlugin.UpdateAdInAndroid(sceneNo);

    }

    public void HideAd()
    {
        if (!_adPlugin)
        {
            return;
        }

        // The default canSplash is true, but the HIDE_AD_NO list holds no Splash, so only updateAd
        // with 1000 is sent.
        UpdateAdWithScene(HIDE_AD_NO);
    }

    public void UpdatePauseAd(bool enable)
    {
        if (!_adPlugin)
        {
            return;
        }

        _adPlugin.UpdatePauseAd(enable);
    }

    public void ShowWallAd()
    {
        if (!_adPlugin)
        {
            return;
        }

        _adPlugin.ShowWallAd();
    }
}
