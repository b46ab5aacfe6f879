/*
 * Column indices for level, life and five stages; stage n is column n + 1, so STAGE3 is 4.
 */
using UnityEngine;

//ステージ系列列番号
public static class StageLevelColumnNo {
	public const int LEVEL = 0;
	public const int LIFE = 1;
	public const int STAGE1 = 2;
	public const int STAGE2 = 3;
	public const int STAGE3 = 4;
	public const int STAGE4 = 5;
	public const int STAGE5 = 6;
}
