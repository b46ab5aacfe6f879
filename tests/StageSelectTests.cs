// Stage select through the host: best percents, paging by swipes, the sliding panel, the
// scrolling list, choosing each stage and going on through Load; and the branches it rests on.
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

public class StageSelectTests : HostTest
{
    /// <summary>
    /// Sorted by name so that the result compares in order against the expected arrays.
    /// </summary>
    static string[] Enabled => Object.FindObjectsOfType(typeof(UIButton)).Cast<UIButton>()
        .Where(b => b.isEnabled && b.name.StartsWith("Stage")).Select(b => b.name).OrderBy(n => n).ToArray();

    // A vertical drag on the list, as a finger moves it.
    static void DragList(float dy)
    {
        // A press at (320, 500) on one frame, then ten frames each moving dy/10; for example,
        // DragList(300) steps 30 units a frame up to 300, then releases.
        var start = new Vector3(320, 500);
        Input.mousePosition = start;
        Input.Pressed = true;
        EngineHost.Frame();
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = start + new Vector3(0, dy * i / 10);
            EngineHost.Frame();
        }
        Input.Pressed = false;
        EngineHost.Run(1);
    }

    [Fact]
    public void StageSelectShowsBestsPagesSlidesScrollsAndEachStageGoesOnThroughLoad()
    {
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_1", 0.456f);
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_6", 1f);
        Start();
        ToStageSelect();
        // 0.456 shows as "46%". Stage 3 has no stored best and shows "0%".
        Assert.Equal("46%", TextOf("Stage1Best"));
        Assert.Equal("0%", TextOf("Stage3Best"));
        Assert.Equal("100%", TextOf("Stage6Best"));
        Assert.Equal(new[] { "Stage1Button", "Stage4Button", "Stage5Button", "Stage6Button" }, Enabled);

        // Each swipe settles for 0.5 s. Three left swipes end on page 3, with MenuGroup two page
        // widths left, and only that page's backdrop visible.
        Run("swipe left", "wait 0.5", "swipe left", "wait 0.5", "swipe left", "wait 0.5");
        Assert.Equal("level_page_3", SpriteOf("Pager"));
        Assert.Equal(-2 * StageSelectScene.PageWidth, At("MenuGroup").x, 1);
        Assert.Equal(new[] { "Stage3Button", "Stage4Button", "Stage5Button", "Stage6Button" }, Enabled);
        Assert.Equal(1f, Obj("PageBack3").GetComponent<UISprite>().alpha);
        Assert.Equal(0f, Obj("PageBack1").GetComponent<UISprite>().alpha);
        Run("swipe right", "wait 0.5");
        Assert.Equal("level_page_2", SpriteOf("Pager"));

        // The right arrow slides ButtonUnit by one page width and hides itself; the left arrow
        // brings it back and shows the right arrow again.
        Run("click RightArrow", "wait 0.5");
        Assert.Equal(-StageSelectScene.PageWidth, At("ButtonUnit").x, 1);
        Assert.False(Active("RightArrow"));
        Run("click LeftArrow", "wait 0.5");
        Assert.Equal(0f, At("ButtonUnit").x, 1);
        Assert.True(Active("RightArrow"));

        // Dragging past the top leaves the list at 0; a 400 drag stops partway; a 2000 drag stops
        // at the bottom bound of -1136.
        DragList(300);
        Assert.Equal(0f, At("ScrollContent").y);
        DragList(-400);
        Assert.InRange(At("ScrollContent").y, -1136f, -400f);
        DragList(-2000);
        Assert.Equal(-1136f, At("ScrollContent").y, 1);

        var cache = Find<CacheManager>();
        // Each click stores its stage and opens Load additively, so four clicks give four Load
        // loads.
        foreach (int no in new[] { 4, 5, 6, 2 })
        {
            Run($"click Stage{no}Button", "wait 0.3");
            Assert.Equal(no, cache.StageNo);
        }
        // The help flag is still set after the stage choices and after going on into Game.
        Assert.True(cache.NeetToShowHelp);
        Assert.Equal(4, Count("[scene] Load (additive)"));
        Assert.True(Active("Stage2Button"));
        Run("click LoadEndButton", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Printed(Native("reportToFlurry(T_GAME_START:Lv2)")));
        Assert.True(cache.NeetToShowHelp);
    }

    [Fact]
    public void SwipesStopAtTheFirstAndLastPagesAndWaitForThePageToSettle()
    {
        Start();
        ToStageSelect();
        // On the first page a right swipe moves nothing.
        Run("swipe right", "wait 0.5");
        Assert.Equal(0f, At("MenuGroup").x);
        Assert.Equal("level_page_1", SpriteOf("Pager"));
        // Two left swipes with no settle between move only one page.
        Run("swipe left", "swipe left", "wait 0.5");
        Assert.Equal("level_page_2", SpriteOf("Pager"));
        // On page 2, clicking Stage1Button loads nothing.
        Run("click Stage1Button");
        Assert.False(Printed("[scene] Load"));
    }

    [Fact]
    public void PanelOpensOnTheForwardPageWhenTheLastStageWasFourOrMore()
    {
        Start();
        // The last stage was 5, so the panel opens shifted one page, with only the left arrow
        // shown.
        FinishRun(5, 0.2f, false);
        Run("click ToStageSelectButton", "wait 1");
        Assert.Equal(-StageSelectScene.PageWidth, At("ButtonUnit").x, 1);
        Assert.True(Active("LeftArrow"));
        Assert.False(Active("RightArrow"));
    }
}
