/*
 * Static helpers for angles, unit direction vectors and colour differences.
 */
using UnityEngine;

/// <summary>
/// 共通計算クラス
/// </summary>
public static class CommonCalculator
{
	/// <summary>
	/// 点1から2への角度を出力
	/// </summary>
	public static float GetAim(Vector2 p1, Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		
		// Atan2 gives the angle from the +X axis in degrees, from -180 to 180: from (0,0) to (0,1)
		// is 90.
		float rad = Mathf.Atan2(dy, dx);
		return rad * Mathf.Rad2Deg;
	}
	
	/// <summary>
	/// 2つの点からそのベクトルを示す方向ベクトルを取得
	/// </summary>
	public static Vector3 GetDirection(Vector3 start, Vector3 goal)
	{
		// Dividing by the magnitude gives a unit vector: from (0,0,0) to (3,4,0) returns (0.6,
		// 0.8, 0).
		Vector3 direction = goal - start;
		float norm = direction.magnitude;
		return direction / norm;
	}

    /// <summary>
    /// 2色の差を計算する
    /// </summary>
    public static float GetColorDistance(Color color1, Color color2)
    {
        // Sums the absolute RGB differences and ignores alpha, so colours with channels in 0..1
        // give 0 to 3: black to white is 3.
        float val = 0.0f;
        val += Mathf.Abs(color1.r - color2.r);
        val += Mathf.Abs(color1.g - color2.g);
        val += Mathf.Abs(color1.b - color2.b);

        return val;
    }
}
