/*
 * Tag names as string constants; Unity compares tags as strings, so each value must match a
 * defined tag exactly.
 */
using UnityEngine;

//タグ名
public static class TagName {
	/// <summary>
	/// CommonManager, FloorChild, MapInfo, NoRiding, Obstacle and UICamera are project tags; the
	/// other values are Unity's built-in tags.
	/// </summary>
	public const string COMMON_MANAGER = "CommonManager";
	public const string FINISH = "Finish";
	public const string FLOOR_CHILD = "FloorChild";
	public const string GAME_CONTROLLER = "GameController";
	public const string MAIN_CAMERA = "MainCamera";
	public const string MAP_INFO = "MapInfo";
	public const string NO_RIDING = "NoRiding";
	public const string OBSTACLE = "Obstacle";
	public const string PLAYER = "Player";
	public const string EDITOR_ONLY = "EditorOnly";
	public const string RESPAWN = "Respawn";
	public const string UICAMERA = "UICamera";
	public const string UNTAGGED = "Untagged";
}
