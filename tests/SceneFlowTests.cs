// Scene flow through the host: scene fades, analytics and ads per scene, screen ratios; and the
// base of the scene tests (marks in the output, objects by name, a run finished as the game leaves it).
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

public abstract class HostTest : GameTest
{
    /// <summary>
    /// Mark is the count of output lines so far; a test takes one before an action so that
    /// PrintedSince looks only at lines written after it, and matches from earlier steps don't
    /// count.
    /// </summary>
    protected int Mark => Output.Count;
    /// <summary>
    /// This is a substring match, so a check for "showOptional" catches both showOptionalAd and
    /// showOptionalAdRank.
    /// </summary>
    protected bool PrintedSince(int mark, string text) => Output.Skip(mark).Any(l => l.Contains(text));
    /// <summary>
    /// Gives the output text of a native call, e.g. Native("updateAd(1)") is
    /// "CommonPlugin.updateAd(1)".
    /// </summary>
    protected static string Native(string call) => "CommonPlugin." + call;
    protected static GameObject Obj(string name) => EngineHost.FindAny(name);
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as inactive even if its
    /// own flag is on.
    /// </summary>
    protected static bool Active(string name) => Obj(name).activeInHierarchy;
    protected static Vector3 At(string name) => Obj(name).transform.localPosition;
    protected static string SpriteOf(string name) => Obj(name).GetComponent<UISprite>().spriteName;
    protected static string TextOf(string name) => Obj(name).GetComponent<UILabel>().text;

    /// <summary>
    /// One second covers the whole fade traced in the first test below: about 0.2 s out and 0.3 s
    /// back in.
    /// </summary>
    protected void ToStageSelect() => Run("click GameStartButton", "wait 1");

    /// <summary>Ends a run as GameManager leaves it (stage, score, clear flag, time running) and fades to Result.</summary>
    protected void FinishRun(int stage, float score, bool clear)
    {
        var cache = Find<CacheManager>();
        cache.StageNo = stage;
        cache.Score = score;
        cache.IsClear = clear;
        Time.timeScale = 1;
        SceneManager.Instance.MoveSceneFade("Result");
        // The wait lets the fade to Result finish, so callers can click Result buttons straight
        // after.
        Run("wait 1");
    }
}

public class SceneFlowTests : HostTest
{
    [Fact]
    public void ScenesFadeOutLoadAndFadeInIgnoringRequestsAndButtonsMeanwhile()
    {
        Start();
        // The click comes after a 0.5 s wait, and this fade starts at once.
        Run("wait 0.5", "click GameStartButton");
        Assert.True(SceneManager.Instance.IsFading);
        // This request is made while the fade is running; the test later checks that Result is
        // never loaded.
        SceneManager.Instance.MoveSceneFade("Result");
        int mark = Mark;
        // During the fade the ranking click reaches no native call, and "look" lists the button as
        // disabled.
        Run("click RankingButton", "look");
        Assert.False(PrintedSince(mark, Native("showLeaderBoard")));
        Assert.True(PrintedSince(mark, "RankingButton (disabled)"));
        Run("wait 0.05");
        // The fade darkness is read from GUI.color.a. At 0.05 s into the fade-out it is part dark
        // and the old scene is still loaded.
        float darker = GUI.color.a;
        Assert.InRange(darker, 0.2f, 0.9f);
        Assert.Equal("Title", Application.loadedLevelName);
        // At 0.2 s the new scene is loaded while the screen is still mostly dark; 0.3 s later the
        // fade-in has cleared it.
        Run("wait 0.15");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        Assert.True(GUI.color.a > 0.5f);
        Run("wait 0.3");
        Assert.Equal(0f, GUI.color.a, 2);
        Assert.False(Printed("[scene] Result"));
        Assert.True(Obj("BackButton").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void GameReportsItsStartResultCountsAPlayAndAdsFollowEachSceneOnceTitleIsLeft()
    {
        Start();
        // Exactly one ad update is written on opening.
        Assert.Equal(1, Count(Native("updateAd(")));
        ToStageSelect();
        Assert.True(Printed(Native("updateAd(1)")));
        // The ad updates pass a number per scene: 0 for Title, 1 for StageSelect, 2 for Load, 3
        // for Game and 4 for Result, as the asserts show.
        Run("swipe left", "wait 0.5", "click Stage2Button", "wait 0.3");
        Assert.True(Printed(Native("updateAd(2)")));
        Run("click LoadEndButton", "wait 1");
        Assert.True(Printed(Native("reportToFlurry(T_GAME_START)")));
        Assert.True(Printed(Native("reportToFlurry(T_GAME_START:Lv2)")));
        Assert.True(Printed(Native("updateAd(3)")));
        // Going into play from Title shows no optional ad.
        Assert.False(Printed("showOptional"));

        int mark = Mark;
        // This is the first finished play, so the play count reported is 1, and Result, entered
        // from Game, shows the optional ad.
        FinishRun(2, 0.3f, false);
        Assert.True(PrintedSince(mark, Native("reportToFlurry(PLAY_COUNT:1)")));
        Assert.True(PrintedSince(mark, Native("showOptionalAd(1)")));
        Assert.True(PrintedSince(mark, Native("updateAd(4)")));
        mark = Mark;
        Run("click ToTitleButton", "wait 1");
        Assert.True(PrintedSince(mark, Native("showOptionalAdRank()")));
        Assert.True(PrintedSince(mark, Native("updateAd(0)")));
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(11, false)]
    [InlineData(20, true)]
    [InlineData(110, false)]
    [InlineData(200, true)]
    [InlineData(2000, true)]
    [InlineData(20000, true)]
    [InlineData(100001, false)]
    public void PlayCountIsReportedEachPlayToTenThenAtRoundNumbers(int count, bool reported)
    {
        // The key holds the plays before this run; the single FinishRun must raise it to count.
        PlayerPrefs.SetInt("PLAY_COUNT_KEY", count - 1);
        Start();
        FinishRun(1, 0.1f, false);
        Assert.Equal(count, PlayerPrefs.GetInt("PLAY_COUNT_KEY"));
        // The rows set reported counts (10, 20, 200, 2000, 20000) against skipped ones (11, 110,
        // 100001).
        Assert.Equal(reported, Printed(Native($"reportToFlurry(PLAY_COUNT:{count})")));
    }

    [Fact]
    public void SplashAdShowsOnlyWhenComingFromOutsideTitleAndStageSelect()
    {
        Start();
        ToStageSelect();
        // Going back from StageSelect to Title shows no optional ad.
        Run("click BackButton", "wait 1");
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.False(Printed("showOptional"));
        ToStageSelect();
        // Here Result is entered straight from StageSelect, not from Game, and it shows no
        // optional ad, unlike the run in the test above.
        FinishRun(1, 0.5f, false);
        Assert.False(Printed("showOptional"));
        int mark = Mark;
        // Leaving Result for StageSelect shows the optional ad together with StageSelect's ad
        // update.
        Run("click ToStageSelectButton", "wait 1");
        Assert.True(PrintedSince(mark, Native("showOptionalAd(1)")));
        Assert.True(PrintedSince(mark, Native("updateAd(1)")));
    }

    [Theory]
    [InlineData(640, 1136, "Android Phone", 1f, 51f, 6f, -212f, 1f, 1f)]
    [InlineData(640, 960, "Android Phone", 1.4648f, 51f, 5.07f, -212f, 1f, 0.8167f)]
    [InlineData(1080, 2340, "Android Phone", 0.338f, 51f, 7.324f, -146.5f, 0.671f, 1.1807f)]
    [InlineData(1536, 2048, "iPad", 1.746f, 17.67f, 4.507f, -100f, 1f, 0.6687f)]
    public void AdjustersPlaceTheUiForTheScreenRatio(int width, int height, string device,
        float back3Y, float bottomY, float cameraSize, float topPanelY, float buttonScale, float backScale)
    {
        Start(width, height, device);
        Assert.Equal(back3Y, At("Back3").y, 2);
        Assert.Equal(bottomY, At("BottomButtons").y, 1);
        Assert.Equal(cameraSize, Obj("UICamera").GetComponent<Camera>().orthographicSize, 2);
        ToStageSelect();
        Assert.Equal(topPanelY, At("TopPanel").y, 1);
        // The list's backdrop must sit at the scroll panel's clip offset.
        Assert.Equal(Obj("ScrollView").GetComponent<UIPanel>().clipOffset.y, At("ScrollBack1").y, 1);
        FinishRun(1, 0.5f, false);
        Assert.Equal(buttonScale, Obj("RetryButton").transform.localScale.x, 2);
        Run("click RetryButton", "wait 1");
        Assert.Equal(backScale, Obj("Background").transform.localScale.x, 3);
    }
}
