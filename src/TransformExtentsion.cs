/*
 * Extension methods that change one coordinate of a transform's world or local position, shift it
 * by an offset, set one Euler angle, or set the local scale. position and localPosition return a
 * copied Vector3, so each setter changes the copy's field and assigns the whole vector back.
 */
using UnityEngine;

/// <summary>
/// Transformの拡張（座標の一部だけを変更する）
/// </summary>
public static class TransformExtentsion
{
	public static void setPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}

	public static void setPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}

	public static void setPositionZ(this Transform transform, float z)
	{
		Vector3 position = transform.position;
		position.z = z;
		transform.position = position;
	}

	public static void addPositionY(this Transform transform, float y)
	{
		// The offset is in world space, so a transform at y 3 given 2 ends at y 5.
		transform.position += new Vector3(0, y, 0);
	}

	public static void setLocalPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}

	public static void setLocalPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	/// <summary>
	/// The offset is in the parent's space, unlike addPositionY.
	/// </summary>
	public static void addLocalPosition(this Transform transform, float x, float y, float z)
	{
		transform.localPosition += new Vector3(x, y, z);
	}

	public static void addLocalPositionX(this Transform transform, float x)
	{
		transform.localPosition += new Vector3(x, 0, 0);
	}

	public static void addLocalPositionY(this Transform transform, float y)
	{
		transform.localPosition += new Vector3(0, y, 0);
	}

	/// <summary>
	/// X軸の回転角度だけを変更する
	/// </summary>
	public static void rotationX(this Transform transform, float x)
	{
		// The y and z kept are the angles Unity derives from the current rotation, in 0 to 360.
		// They may differ from the angles once set while still giving the same rotation.
		Vector3 angles = transform.eulerAngles;
		angles.x = x;
		transform.eulerAngles = angles;
	}

	public static void setLocalScale(this Transform transform, float x, float y, float z)
	{
		transform.localScale = new Vector3(x, y, z);
	}
}
