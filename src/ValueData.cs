using UnityEngine;

/// <summary>
/// 共通の値
/// </summary>
public static class ValueData
{
	/// <summary> 基準画面サイズ 640x1136 (16:9) </summary>
	public static readonly Vector2 SCREEN_SIZE_640_1136 = new Vector2(640f, 1136f);

	/// <summary> 基準画面サイズ 640x960 (3:2) </summary>
	public static readonly Vector2 SCREEN_SIZE_640_960 = new Vector2(640f, 960f);

	/// <summary>
	/// 基準画面サイズに対する現在の画面比率(幅/高さ)の割合. 基準と同じなら1、縦長の画面では1未満
	/// </summary>
	public static float GetScreenSizeRate(Vector2 basisSize)
	{
		float currentAspect = (float)Screen.width / Screen.height;
		return currentAspect / (basisSize.x / basisSize.y);
	}

	/// <summary>
	/// 基準画面サイズの割合の1からの差. 基準と同じなら0、縦長の画面では正
	/// </summary>
	public static float GetScreenSizeRateDistance(Vector2 basisSize)
	{
		return 1f - GetScreenSizeRate(basisSize);
	}
}
