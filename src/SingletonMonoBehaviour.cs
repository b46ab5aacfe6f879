/*
 * Caches the scene's object of type T, found with FindObjectOfType on first use or after it is
 * destroyed; if there is none, it logs an error and returns null.
 */
using UnityEngine;

/// <summary>
/// シーン上に一つだけ存在するMonoBehaviourを取得するための基底クラス
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// シーン上のインスタンス. 未取得か破棄済みの場合はシーンから探して保持する
	/// </summary>
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));

				if (_instance == null)
				{
					Debug.LogError(typeof(T) + "がシーンに存在しません");
				}
			}

			return _instance;
		}
	}
}
