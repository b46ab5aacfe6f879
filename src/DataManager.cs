/*
 * Wraps PlayerPrefs for the singleton managers built on it. Each Load overload returns the given
 * default when the key is absent. Each Save overload writes one value and then flushes with
 * PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefsにデータを保存・読み込みするマネージャーの基底クラス
/// </summary>
public class DataManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	/// <summary>
	/// 読み込み（未保存の場合はデフォルト値を返す）
	/// </summary>
	protected bool Load(string key, bool defaultValue)
	{
		// A bool is kept as the int 1 or 0, and only a stored 1 reads as true, so a stored 2 reads
		// false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	protected int Load(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	protected float Load(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	protected string Load(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	/// <summary>
	/// 保存
	/// </summary>
	protected void Save(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	protected void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected void Save(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}

	protected void Save(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
