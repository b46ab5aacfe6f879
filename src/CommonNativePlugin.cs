/*
 * Native plugin created with the Android class name "CommonPlugin" and exposing the resulting
 * Android object. Analytics tags and the review popup are sent by calling named Java methods on
 * that object through CommonNativeManager, while ShowAppStoreInApp only logs.
 */
using UnityEngine;

public class CommonNativePlugin : NativePlugin
{
    private const string ANDROID_CLASS_NAME = "CommonPlugin";

	public AndroidJavaObject AndroidPlugin { get { return _androidPlugin; } }

    public void Init()
    {
        Init(null, ANDROID_CLASS_NAME);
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
        Debug.Log("ShowAppStoreInApp");
    }

    /// <summary>
    /// 解析タグを送信.
    /// </summary>
    /// <param name="key">Tag.</param>
    public void ReportToFlurry (string key)
    {
		Debug.Log("ReportToFlurry : " + key);

        // Goes through the manager's property rather than _androidPlugin, so it reaches the object
        // of the plugin the singleton manager holds.
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportToFlurry", new object[] { key });
    }

	public void ShowReviewPopUp()
	{
		Debug.Log("ShowReviewPopUp");

		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showReviewPopup");
	}
}
