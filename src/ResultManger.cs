/*
 * Result scene: starts the result music, saves the score if it is a new high score for the stage,
 * shows the record badge and a review prompt on a record, reports the score to the ranking as a
 * whole percentage, and shows it.
 */
using UnityEngine;

public class ResultManger : SingletonMonoBehaviour<ResultManger>
{
	[SerializeField]
	private UILabel _resultLabel, _bestLabel;

	[SerializeField]
	private GameObject _bestScoreEffect, _newRecordBatch;

    void Awake()
    {
        if (this != SingletonMonoBehaviour<ResultManger>.Instance)
        {
            // Unlike the game managers, only this component is removed from a duplicate, not its
            // object.
            Destroy(this);
            return;
        }
    }

	void Start()
	{
		SingletonMonoBehaviour<BGMManager>.Instance.PlayBGM("BGM_Result", BGMManager.BGM_FADE_SPEED_RATE_HIGH);

		float score = SingletonMonoBehaviour<CacheManager>.Instance.Score;
		int stageNo = SingletonMonoBehaviour<CacheManager>.Instance.StageNo;
		
		bool isRecord = SingletonMonoBehaviour<GameDataManager>.Instance.UpdateHighScore(score, stageNo);
		
		_newRecordBatch.SetActive(isRecord);
		if(isRecord)
		{
            SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowReviewPopUp();
		}
		
		
		// The stored 0 to 1 fraction is turned into a whole percentage; 0.456 becomes 46.
		int rankingScore = Mathf.RoundToInt(score * 100);
		
		SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(Config.GetRankingKey(stageNo), rankingScore);
		
        //update score
        _resultLabel.text = (rankingScore).ToString()+"%";
	}
}
