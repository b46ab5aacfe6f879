/*
 * Sends share text to the shared Android object's launchTwitterWithMessage, logging its length and
 * content first.
 */
using UnityEngine;

public class SharePlugin : NativePlugin
{
    public void Init()
    {
        Init(null, string.Empty);
    }

	public void Tweet(string text)
    {
		Debug.Log("Tweet 文字数 : " + text.Length + "\n" + text);

		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("launchTwitterWithMessage", new object[] { text });
    }
}
