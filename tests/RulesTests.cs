// Rules that need no scene: the share text, the leaderboard keys, and
// the best score and play count kept through PlayerPrefs.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// These checks build single components on bare objects, with no scene loaded.
/// </summary>
public class RulesTests : GameTest
{
    static T Make<T>() where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        var c = go.AddComponent<T>();
        // One frame is run before the component is returned, so it has been through a frame of the
        // host before use.
        EngineHost.Frame();
        return c;
    }

    [Fact]
    public void ShareTextFillsTheStageLabelAndWholePercentForClearAndMiss()
    {
        var cache = Make<CacheManager>();
        cache.StageNo = 2;
        cache.Score = 0.734f;
        string clear = Config.GetShareTextFormat(ShareLocation.Clear);
        // Stage 2 with 0.734 gives 73 in the clear text, which ends with the store address.
        Assert.StartsWith("【まじ無理！ 73％】\n天才ここにあらわる！\n#", clear);
        Assert.EndsWith(Config.STORE_URL, clear);
        cache.StageNo = 6;
        // 0.005 shows as 0%.
        cache.Score = 0.005f;
        Assert.StartsWith("【創造神 0％】\n誰がクリアできんねん！！\n#", Config.GetShareTextFormat(ShareLocation.Miss));
        Assert.StartsWith("#", Config.GetShareTextFormat(ShareLocation.Result));
        Assert.DoesNotContain("【", Config.GetShareTextFormat(ShareLocation.Title));
        cache.StageNo = 7;
        // No stage 7 entry exists, so the lookup throws.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Config.GetShareTextFormat(ShareLocation.Clear));
    }

    [Fact]
    public void LeaderboardKeysCoverStagesOneToSixOnly()
    {
        Assert.Equal("YOUR_LEADERBOARD_ID_1", Config.GetRankingKey(1));
        Assert.Equal("YOUR_LEADERBOARD_ID_6", Config.GetRankingKey(6));
        Assert.Throws<ArgumentOutOfRangeException>(() => Config.GetRankingKey(0));
        Assert.Throws<ArgumentOutOfRangeException>(() => Config.GetRankingKey(7));
    }

    [Fact]
    public void BestScoreAndPlayCountAreKeptAcrossARestart()
    {
        var data = Make<GameDataManager>();
        Assert.True(data.UpdateHighScore(0.5f, 3));
        // Only a strictly higher score counts: an equal 0.5 and a lower 0.4 are both refused.
        Assert.False(data.UpdateHighScore(0.5f, 3));
        Assert.False(data.UpdateHighScore(0.4f, 3));
        Assert.True(data.UpdateHighScore(0.7f, 3));
        data.IncreasePlayCount();
        data.IncreasePlayCount();

        EngineHost.Reset();
        // The reset host is pointed back at the same file, so everything read after this comes
        // from what was written before.
        PlayerPrefs.FilePath = Prefs;
        data = Make<GameDataManager>();
        Assert.Equal(0.7f, data.LoadHighScore(3));
        // A stage with nothing saved reads 0, and the two increments read back as 2.
        Assert.Equal(0f, data.LoadHighScore(2));
        Assert.Equal(2, data.LoadPlayCount());
    }
}
