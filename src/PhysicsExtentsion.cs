/*
 * Casts a ray, draws it for the full distance, red on a hit and green on a miss, and returns the
 * hit as is.
 */
using UnityEngine;

/// <summary>
/// Physicsの拡張
/// </summary>
public static class PhysicsExtentsion
{
	/// <summary>
	/// レイを飛ばしてデバッグ表示する. 当たらなかった場合はcolliderがnullのRaycastHitを返す
	/// </summary>
	public static RaycastHit RaycastAndDraw(Vector3 origin, Vector3 direction, float distance, int layerMask = Physics.DefaultRaycastLayers)
	{
		RaycastHit hit;
		Physics.Raycast(origin, direction, out hit, distance, layerMask);
		Debug.DrawRay(origin, direction.normalized * distance, hit.collider != null ? Color.red : Color.green);
		return hit;
	}
}
