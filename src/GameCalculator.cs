/*
 * Derives the current stage and area numbers. During play it reads them from the cached managers;
 * in the editor it parses the loaded scene name. It then subtracts six once from stage numbers
 * above six.
 */
using UnityEngine;

public static class GameCalculator
{
    private const int STAGE_NUM = 6;
    private const int AREA_NUM = 3;

    public static int GetStageNo()
    {
        int stageNo = 0;

        // プレイ中はキャッシュ値を参照する。
        if (Application.isPlaying) {

            stageNo = SingletonMonoBehaviour<CacheManager>.Instance.StageNo;

        } else {

            // シーンの ID で判定する。
            string sceneId = Application.loadedLevelName;
            if (sceneId.Contains("Stage")) {

                // Takes everything after the first five characters, e.g. "Stage8" gives 8, which
                // is then folded to 2.
                stageNo = int.Parse(sceneId.Substring("Stage".Length, sceneId.Length - "Stage".Length));

            }

        }

        if (stageNo > STAGE_NUM) {

            stageNo -= STAGE_NUM;

        }

        return stageNo;
    }

    public static int GetAreaNo()
    {
        int stageNo = GetStageNo();
        int areaNo = 0;

        // プレイ中はキャッシュ値を参照する。
        if (Application.isPlaying) {

            areaNo = SingletonMonoBehaviour<MapManager>.Instance.AreaNo;

        }

        // Stage 2, area 1 gives (2-1)*3+1 = 4. Outside play, areaNo stays 0, so stage 2 gives 3.
        return (stageNo - 1) * AREA_NUM + areaNo;
    }
}
