/*
 * Scene numbers 0 to 4, in the same order as SceneName.
 */
using UnityEngine;

//シーン番号
public static class SceneNo {
	public const int TITLE = 0;
	public const int STAGE_SELECT = 1;
	public const int LOAD = 2;
	public const int GAME = 3;
	public const int RESULT = 4;
}
