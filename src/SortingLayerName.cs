/*
 * Sorting layer names as strings; Udon has separate back and front layers.
 */
using UnityEngine;

//ソートレイヤー名
public static class SortingLayerName {
	public const string DEFAULT = "Default";
	public const string UDON_BACK = "UdonBack";
	public const string UDON = "Udon";
	public const string UDON_FRONT = "UdonFront";
}
