/*
 * Single-bit layer masks, each equal to 1 shifted by the matching LayerNo index; OR them together
 * to cover several layers.
 */
using UnityEngine;

public static class LayerMaskNo
{
	public const int BACK_UI = 1 << 11;
	public const int DEFAULT = 1 << 0;
	public const int IGNORE_RAYCAST = 1 << 2;
	public const int MAP = 1 << 10;
	public const int OBSTACLE = 1 << 9;
	public const int PLAYER = 1 << 8;
	public const int TRANSPARENT_FX = 1 << 1;
	public const int UI = 1 << 5;
	public const int WATER = 1 << 4;

}
