/*
 * Picks the ending at scene start: it logs the three stage high scores, then swaps the normal
 * ending for the all-clear one if the game was cleared and all three stages round to perfect.
 */
using UnityEngine;

public class EndingManager : MonoBehaviour
{
    [SerializeField] private GameObject normal = default;
    [SerializeField] private GameObject allClear = default;

    void Start()
    {
        Debug.Log(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(1));
        Debug.Log(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(2));
        Debug.Log(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(3));

        // A score passes when it times 100 rounds to 100: 0.996 gives 99.6, so it passes, while
        // 0.994 gives 99 and fails.
        if (SingletonMonoBehaviour<CacheManager>.Instance.IsClear &&
            Mathf.RoundToInt(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(1) * 100) == 100 &&
            Mathf.RoundToInt(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(2) * 100) == 100 &&
            Mathf.RoundToInt(SingletonMonoBehaviour<GameDataManager>.Instance.LoadHighScore(3) * 100) == 100)
        {
            normal.SetActive(false);
            allClear.SetActive(true);
        }
    }
}
