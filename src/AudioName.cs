/*
 * String keys for background music and sound effects. The BGM_ constants name music tracks and the
 * SE_ constants name effects. Each value repeats its constant's name in mixed case, so a typo in
 * either one fails to match a sound entry rather than failing to compile.
 */
using UnityEngine;

public static class AudioName
{
	public const string BGM_IN_GAME = "BGM_InGame";
	public const string BGM_RESULT = "BGM_Result";
	public const string BGM_TITLE = "BGM_Title";
	public const string SE_BEST = "SE_Best";
	public const string SE_BREAK = "SE_Break";
	public const string SE_BUTTON = "SE_Button";
	public const string SE_CHANGE = "SE_Change";
	public const string SE_CLEAR = "SE_Clear";
	public const string SE_ENGINE = "SE_Engine";
	public const string SE_ENGINE_LOOP = "SE_Engine_Loop";
	public const string SE_FOOT_L = "SE_Foot_L";
	public const string SE_FOOT_R = "SE_Foot_R";
	public const string SE_GAME_OVER = "SE_GameOver";
	public const string SE_GOAL = "SE_Goal";
	public const string SE_JUMP = "SE_Jump";
	public const string SE_LAUNCH = "SE_Launch";
	public const string SE_START = "SE_Start";
}
