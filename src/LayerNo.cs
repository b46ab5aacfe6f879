/*
 * Unity layer indices; 0, 1, 2, 4 and 5 are Unity's built-in layers, while 8 to 11 are project
 * layers.
 */
using UnityEngine;

public static class LayerNo
{
	public const int BACK_UI = 11;
	public const int DEFAULT = 0;
	public const int IGNORE_RAYCAST = 2;
	public const int MAP = 10;
	public const int OBSTACLE = 9;
	public const int PLAYER = 8;
	public const int TRANSPARENT_FX = 1;
	public const int UI = 5;
	public const int WATER = 4;
}
