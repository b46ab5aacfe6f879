using System;

/// <summary>
/// 型に関するデータ変換
/// </summary>
public static class TypeData
{
	/// <summary>
	/// 文字列を同じ名前のenumの値に変換する
	/// </summary>
	public static T KeyToType<T>(this string key) where T : struct
	{
		return (T)Enum.Parse(typeof(T), key);
	}
}
