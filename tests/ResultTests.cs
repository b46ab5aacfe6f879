// Result (and its share button) through the host, with CacheManager set as a finished run leaves
// it; and the branches of Retry, Next level and the endings.
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a Result screen with FinishRun(stage, score, clear) and reads it back through
/// labels, sprites, prefs and the printed native calls.
/// </summary>
public class ResultTests : HostTest
{
    [Fact]
    public void MissShowsThePercentSavesANewBestAndRetriesTheSameStage()
    {
        // The 0.5 best saved before the run is beaten by 0.734.
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_2", 0.5f);
        Start();
        FinishRun(2, 0.734f, false);
        Assert.Equal("Result", Application.loadedLevelName);
        // 0.734 shows as 73%. The best is saved unrounded, while the leaderboard gets the whole
        // 73.
        Assert.Equal("73%", TextOf("ResultLabel"));
        Assert.Equal(0.734f, PlayerPrefs.GetFloat("HIGH_SCORE_KEY_2"));
        Assert.True(Active("NewRecordBadge"));
        // The review popup is asked for on this new best. It is not asked for in the clear test
        // below, where the best is unchanged.
        Assert.True(Printed(Native("showReviewPopup()")));
        Assert.True(Printed(Native("reportScore(YOUR_LEADERBOARD_ID_2, 73)")));
        Assert.Equal("ending_gameover_title", SpriteOf("ResultTitle"));
        Assert.False(Active("Flare"));
        Assert.True(Active("ScoreCaption"));
        Assert.False(Active("NextLevelButton"));
        Assert.True(Active("NormalEnding"));
        Assert.False(Active("AllClearEnding"));
        // The result music is only printed after a second has run.
        Run("wait 1");
        Assert.True(Printed("[sound] BGM_Result"));

        Run("click RetryButton", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(2, Find<CacheManager>().StageNo);
        // Retry keeps stage 2 and turns the help off.
        Assert.False(Find<CacheManager>().NeetToShowHelp);
    }

    [Fact]
    public void ClearShowsTheClearArtKeepsABetterBestAndGoesOnToTheNextStage()
    {
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_4", 1f);
        Start();
        // 0.998 shows as 100% and reports 100. The saved 1 is kept because 0.998 is lower.
        FinishRun(4, 0.998f, true);
        Assert.Equal("100%", TextOf("ResultLabel"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("HIGH_SCORE_KEY_4"));
        Assert.False(Active("NewRecordBadge"));
        Assert.False(Printed("showReviewPopup"));
        Assert.True(Printed(Native("reportScore(YOUR_LEADERBOARD_ID_4, 100)")));
        Assert.Equal("ending_levelclear_title", SpriteOf("ResultTitle"));
        Assert.Equal("ending_levelclear_back", SpriteOf("Back"));
        Assert.True(Active("Flare"));
        Assert.False(Active("ScoreCaption"));
        // The score background object stays active, but its sprite is switched off on a clear.
        Assert.False(Obj("ScoreBg").GetComponent<UISprite>().enabled);
        Assert.False(Active("RetryButton"));

        Run("click NextLevelButton", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        // Next level goes straight to Game with stage 5 and no help.
        Assert.Equal(5, Find<CacheManager>().StageNo);
        Assert.False(Find<CacheManager>().NeetToShowHelp);
    }

    [Theory]
    [InlineData(true, 4, "【宇宙神 73％】\n天才ここにあらわる！\n#")]
    [InlineData(false, 6, "【創造神 12％】\n誰がクリアできんねん！！\n#")]
    public void TweetOnResultSendsTheClearOrMissTextWithTheStageLabelAndPercent(bool clear, int stage, string text)
    {
        Start();
        // The stage 4 clear uses 0.734 and the stage 6 miss uses 0.123, giving the whole percents
        // 73 and 12 in the expected text.
        FinishRun(stage, clear ? 0.734f : 0.123f, clear);
        Run("click TweetButton");
        Assert.True(Printed(Native("launchTwitterWithMessage(" + text)));
    }

    [Fact]
    public void ClearOnStage3OffersRetryWhichGoesOnToStage4()
    {
        Start();
        FinishRun(3, 1f, true);
        // A stage 3 clear has no Next button, but its Retry loads stage 4.
        Assert.False(Active("NextLevelButton"));
        Run("click RetryButton", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(4, Find<CacheManager>().StageNo);
    }

    [Fact]
    public void NextLevelAfterStage5GoesThroughLoad()
    {
        Start();
        FinishRun(5, 1f, true);
        Run("click NextLevelButton", "wait 1");
        // After stage 5, the next level passes through Load with stage 6 set, and Load's end
        // button leads into Game.
        Assert.Equal("Load", Application.loadedLevelName);
        Assert.Equal(6, Find<CacheManager>().StageNo);
        Run("click LoadEndButton", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(true, 0.996f, true)]
    [InlineData(true, 0.994f, false)]
    [InlineData(false, 1f, false)]
    public void AllClearEndingNeedsAClearAndStagesOneToThreeAtAHundredPercent(bool clear, float stage3Best, bool allClear)
    {
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_1", 1f);
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_2", 1f);
        // Stage 3 bests of 0.996 and 0.994 fall either side of the bound, which matches rounding
        // to a whole 100%: 99.6 → 100, 99.4 → 99. The third row shows that best scores of 100%
        // without a clear still give the normal ending.
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_3", stage3Best);
        Start();
        FinishRun(2, 0.5f, clear);
        Assert.Equal(allClear, Active("AllClearEnding"));
        Assert.Equal(!allClear, Active("NormalEnding"));
    }

    [Fact]
    public void ResultLeadsToStageSelectAndToTitle()
    {
        Start();
        FinishRun(1, 0.2f, false);
        Run("click ToStageSelectButton", "wait 1");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        FinishRun(1, 0.2f, false);
        Run("click ToTitleButton", "wait 1");
        Assert.Equal("Title", Application.loadedLevelName);
        // After two trips from Result, Title holds only one object tagged COMMON_MANAGER.
        Assert.Single(GameObject.FindGameObjectsWithTag(TagName.COMMON_MANAGER));
    }
}
