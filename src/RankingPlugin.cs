/*
 * Leaderboard bridge that calls named Java methods on the shared Android object. The float and
 * decimal ReportScore overloads multiply by rate and cast to int, truncating toward zero: 12.345
 * with rate 100 becomes 1234.5 and is sent as 1234. Float products can fall just below a whole
 * number and lose one point, while the decimal product is exact.
 */
using UnityEngine;

public class RankingPlugin : NativePlugin
{
	public void Init()
	{
        Init(null, string.Empty);
	}

    /// <summary>
    /// リーダーボード
    /// 格納しているデータ==0でいると、表示項目0でランキング表示に行こうとしてエラーになるので、
    /// データ==0をとりあえずいれてダミーデータだと誤解させる小細工
    /// </summary>
    public void ShowLeaderBoard()
    {
        Debug.Log("ShowLeaderBoard");

        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showLeaderBoard", new object[] { 0 });
    }

    // ランキングにスコアを送信
    public void ReportScore(string rankingKey, int currentScore)
    {
        Debug.Log(rankingKey + ", スコア:" + currentScore);

        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", new object[] { rankingKey, currentScore });
    }

	///<summary>
	///ランキングにスコアを送信(floatは*100)
	///</summary>
	public void ReportScore(string rankingKey, float currentScore, float rate)
	{
		Debug.Log(rankingKey + ", スコア:" + currentScore);

		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", new object[] { rankingKey, (int)(currentScore * rate) });
	}

	///<summary>
	///ランキングにスコアを送信(decimalは*100)
	///</summary>
	public void ReportScore(string rankingKey, decimal currentScore, decimal rate)
	{
		Debug.Log(rankingKey + ", スコア:" + currentScore);

		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", new object[] { rankingKey, (int)(currentScore * rate) });
	}
}
