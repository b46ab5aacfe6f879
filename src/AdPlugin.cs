/*
 * Sends ad commands to the Android object shared through CommonNativeManager, calling Java methods
 * by name with Call. ShowSplashAd picks a ranking variant for the title scene and a play-count
 * variant elsewhere. UpdateAdInAndroid is the single path for scene-based ad state, also reused by
 * UpdatePauseAd. UpdateBannerAd and UpdateRectangleAd only log.
 */
using UnityEngine;

public class AdPlugin : NativePlugin
{
    public void Init()
    {
        Init(null, string.Empty);
    }

    public void ShowSplashAd(int scene, int playCount)
    {
        Debug.Log("ShowSplashAd : " + scene);

        // TITLE uses showOptionalAdRank with no arguments; every other scene calls showOptionalAd
        // with the play count as its one argument.
        if (scene == SceneNo.TITLE)
        {
            // ランキング画面
            SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showOptionalAdRank");
        }
        else
        {
            // リザルト画面
            SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showOptionalAd", new object[] { playCount });
        }
    }

    /// <summary>
    /// AdManager.Start subscribes this to RankingManager.OnShowLeaderBoard, so it runs right after
    /// each native leaderboard open.
    /// </summary>
    public void AddAdToLeaderBoard()
    {
        Debug.Log("AddAdToLeaderBoard");

        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showOptionalAdRank");
    }

    public void UpdatePauseAd(bool enable)
    {
        Debug.Log("UpdatePauseAd : " + enable);

        if (enable)
        {
            // Enabling sends 10000 as the scene number; disabling restores the GAME scene's ad
            // state rather than the scene actually loaded.
            UpdateAdInAndroid(10000);
        }
        else
        {
            UpdateAdInAndroid(SceneNo.GAME);
        }
    }
    public void UpdateBannerAd(bool enable)
    {
        Debug.Log("UpdateBannerAd : " + enable);
    }

    public void UpdateRectangleAd(bool enable, int scene)
    {
        Debug.Log("UpdateRectangleAd : " + enable + ", " + scene);
    }

    public void UpdateAdInAndroid(int scene)
    {
        Debug.Log("UpdateAdInAndroid : " + scene);

        // The scene number is the only argument of the native updateAd call.
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("updateAd", new object[] { scene });
    }

    public void ShowWallAd()
    {
        Debug.Log("ShowWallAd");

        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showWallAd");
    }
}
