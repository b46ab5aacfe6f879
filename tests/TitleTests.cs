// Title through the host: opening, sound on/off, help, leaderboard, share, wall ad
// and more apps; and the rules they rest on (the common object made once, the badge's 10 days).
using System;
using Play;
using UnityEngine;
using Xunit;

public class TitleTests : HostTest
{
    [Fact]
    public void TitleOpensWithTheCommonManagersTheTitleBgmAndTheAdForScene0()
    {
        Start();
        Run("wait 0.5");
        // The object is kept so the test can check that the same one is still there after Title is
        // built again.
        var common = GameObject.FindGameObjectWithTag(TagName.COMMON_MANAGER);
        Assert.NotNull(common.GetComponent<AdManager>());
        Assert.True(Printed("[sound] BGM_Title"));
        Assert.True(Printed(Native("updateAd(0)")));
        Assert.True(Active("NewBadge"));

        ToStageSelect();
        Run("click BackButton", "wait 1");
        Assert.Equal("Title", Application.loadedLevelName);
        // Coming back to Title leaves a single common object and a single BGMManager.
        Assert.Single(GameObject.FindGameObjectsWithTag(TagName.COMMON_MANAGER));
        Assert.Same(common, GameObject.FindGameObjectWithTag(TagName.COMMON_MANAGER));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(BGMManager)));
    }

    [Fact]
    public void MuteStopsTheBgmAndSilencesSeUnmuteBringsTheBgmBackAndTheSettingOutlastsARestart()
    {
        Start();
        Run("wait 0.5", "click MuteButton");
        var bgm = Find<BGMManager>().GetComponent<AudioSource>();
        Assert.False(bgm.isPlaying);
        Assert.False(Active("MuteButton"));
        int mark = Mark;
        // While muted, a button click writes no sound line.
        Run("click RankingButton");
        Assert.False(PrintedSince(mark, "[sound]"));

        // Start is called again, and the mute setting carries over: nothing sounds in the first
        // 0.5 s.
        Start();
        mark = Mark;
        Run("wait 0.5");
        Assert.False(PrintedSince(mark, "[sound]"));
        Assert.False(Active("MuteButton"));
        // Unmuting brings back the title music and plays the button sound.
        Run("click UnmuteButton");
        Assert.True(PrintedSince(mark, "[sound] BGM_Title"));
        Assert.True(PrintedSince(mark, "[sound] SE_Button"));
        Assert.True(Active("MuteButton"));
        Assert.False(Active("UnmuteButton"));

        Start();
        Run("wait 0.5");
        Assert.True(Find<BGMManager>().GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MuteSetOnTitleHoldsWhenTitleIsBuiltAgain()
    {
        Start();
        Run("click MuteButton");
        ToStageSelect();
        int mark = Mark;
        Run("click BackButton", "wait 1");
        Assert.False(PrintedSince(mark, "[sound]"));
        Assert.True(Active("UnmuteButton"));
    }

    [Fact]
    public void HelpHidesTheAdAndATapOrTheCloseButtonHidesItAndUpdatesTheAd()
    {
        Start();
        int mark = Mark;
        // Showing help writes updateAd(1000), and hiding it, by a tap or by the close button,
        // writes updateAd(0).
        Run("click HelpButton");
        Assert.True(Active("TitleHelp"));
        Assert.True(PrintedSince(mark, Native("updateAd(1000)")));
        mark = Mark;
        Run("tap");
        Assert.False(Active("TitleHelp"));
        Assert.True(PrintedSince(mark, Native("updateAd(0)")));

        Run("click HelpButton");
        mark = Mark;
        Run("click HelpCloseButton");
        Assert.False(Active("TitleHelp"));
        Assert.True(PrintedSince(mark, Native("updateAd(0)")));
    }

    [Fact]
    public void RankingShowsTheLeaderboardWithItsAd()
    {
        Start();
        Run("click RankingButton");
        Assert.True(Printed(Native("showLeaderBoard(0)")));
        Assert.True(Printed(Native("showOptionalAdRank()")));
    }

    [Fact]
    public void TweetOnTitleSendsTheTitleText()
    {
        Start();
        Run("click TweetButton");
        Assert.True(Printed(Native("launchTwitterWithMessage(" + Config.GetShareTextFormat(ShareLocation.Title) + ")")));
    }

    [Fact]
    public void AdButtonShowsTheWallAdAndMoreAppsHidesItsBadgeAndSavesTheDate()
    {
        // The date is stored as the text of DateTime.ToBinary. Ten days and one minute ago is just
        // past the limit, so the badge shows.
        PlayerPrefs.SetString("LAST_VIEW_DATA_MOVE_APPS_KEY", DateTime.Now.AddDays(-10).AddMinutes(-1).ToBinary().ToString());
        Start();
        Run("click AdButton");
        Assert.True(Printed(Native("showWallAd()")));
        Assert.True(Active("NewBadge"));
        Run("click MoreAppsButton");
        Assert.False(Active("NewBadge"));
        var saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LAST_VIEW_DATA_MOVE_APPS_KEY")));
        // Less than a minute apart means the current time was saved.
        Assert.True((DateTime.Now - saved).TotalMinutes < 1);
        // After a restart the badge stays hidden, because of the date just saved.
        Start();
        Assert.False(Active("NewBadge"));
    }

    [Fact]
    public void MoreAppsBadgeStaysHiddenWithinTenDays()
    {
        // Nine days and 23 hours ago is still within ten days.
        PlayerPrefs.SetString("LAST_VIEW_DATA_MOVE_APPS_KEY", DateTime.Now.AddDays(-9).AddHours(-23).ToBinary().ToString());
        Start();
        Assert.False(Active("NewBadge"));
    }
}
