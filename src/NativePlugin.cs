/*
 * Creates the Android Java object for a plugin class whose simple name is placed into a fixed
 * package prefix, and keeps it in _androidPlugin for subclasses.
 */
using UnityEngine;
using System;

public class NativePlugin : MonoBehaviour
{
	/// <summary>
	/// Android用プラグインクラス名フォーマット
	/// </summary>
	private const string ANDROID_CLASS_NAME_FORMAT = "jp.torlalix.ImpossibleKart.{0}";

	/// <summary>
	/// Android用プラグインのインスタンス
	/// </summary>
	protected AndroidJavaObject _androidPlugin;

	/// <summary>
	/// プラグインの初期化を行う
	/// </summary>
	/// <param name="init">iOS用プラグインの初期化メソッド</param>
	/// <param name="androidClassName">Androidのプラグインクラス名</param>
	public void Init (Func<string, IntPtr> init,  string androidClassName = "")
	{
		// With a null or empty class name nothing is created and _androidPlugin stays unset.
		if (!string.IsNullOrEmpty (androidClassName)) {
			string androidPluginClassName = string.Format (ANDROID_CLASS_NAME_FORMAT, androidClassName);
			Debug.Log ("ネイティブプラグイン名 : " + androidPluginClassName);
	
			_androidPlugin = new AndroidJavaObject (androidPluginClassName);
		}
	}
}
