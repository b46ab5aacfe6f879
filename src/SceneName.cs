/*
 * Scene names as string constants, listed in the same order as SceneNo.
 */
using UnityEngine;

//シーン名
public static class SceneName {
	public const string TITLE = "Title";
	public const string STAGE_SELECT = "StageSelect";
	public const string LOAD = "Load";
	public const string GAME = "Game";
	public const string RESULT = "Result";
}
