// Runs through the host: a stage chosen on StageSelect as a player
// does, the help, the opening, the run steered by drags, pause, game over, clear; and each map
// object type doing what its class says as the kart comes near or touches it (stages 2-6).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the fresh world, temporary prefs file and empty output that GameTest gives
/// it, then drives play by typed commands or by single engine frames, and reads the scene back
/// through the lookups below.
/// </summary>
public class GameTests : GameTest
{
    // Title, StageSelect (swiping to the pages of stages 2 and 3), the stage's button, Load, Game.
    void Enter(int stage)
    {
        Start();
        Run("click GameStartButton", "wait 0.5");
        // Stage 1 needs no swipe, stage 2 one and stage 3 two. For stages above 3 the `stage <= 3`
        // guard stops the loop, so their button is clicked on the page StageSelect opens on.
        for (int page = 1; page < stage && stage <= 3; page++) Run("swipe left", "wait 0.5");
        Run($"click Stage{stage}Button", "wait 0.2", "click LoadEndButton", "wait 0.5");
        // Enter reaches Game only after Load's end button is clicked, so every stage test begins
        // with this check.
        Assert.Equal("Game", Application.loadedLevelName);
    }

    // Enters the stage, taps the help away and waits out the opening (which lands with SE_Break);
    // gives the output's length then.
    int Begin(int stage)
    {
        Enter(stage);
        // The tap dismisses the help and the three seconds cover the opening, so the run is under
        // way when the state is read.
        Run("tap", "wait 3");
        Assert.Equal(GameState.Playing, State);
        // The count returned is a mark: PrintedSince(mark, …) then ignores the opening's own
        // SE_Break and sees only sounds from the run.
        return Output.Count;
    }

    /// <summary>
    /// Lines before the mark are skipped. A second SE_Break therefore counts only if a crash after
    /// the mark prints it again.
    /// </summary>
    bool PrintedSince(int mark, string text) => Output.Skip(mark).Any(l => l.Contains(text));

    /// <summary>
    /// These lookups search the scene afresh on every use, so they follow the new objects after a
    /// Retry or a scene load.
    /// </summary>
    static GameState State => Find<GameManager>().State;
    static Vector3 Kart => Find<Player>().transform.position;
    static GameObject Obj(string name) => EngineHost.FindAny(name);
    static bool Active(string name) => Obj(name).activeInHierarchy;
    static string Text(string name) => Obj(name).GetComponent<UILabel>().text;
    static string SpriteOf(string name) => Obj(name).GetComponent<UISprite>().spriteName;
    static string MeshOf(Component c) => c.GetComponent<MeshFilter>().sharedMesh.name;
    /// <summary>
    /// First throws when no placed object of the type matches, which fails the test at the lookup.
    /// </summary>
    static T Placed<T>(Func<T, bool> where) where T : MapObject =>
        UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(where);

    // Runs frames until the condition holds (for at most the given seconds); calls each, if given, every frame.
    static void Until(Func<bool> condition, float seconds, Action each = null)
    {
        // The loop counts 60 frames to a second, so 2 s allows 120 frames. The condition is tested
        // before each frame, so a condition that already holds runs no frame at all.
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            EngineHost.Frame();
            // The callback runs after each frame. It therefore samples what that frame produced,
            // for the stage 4 to 6 checks that gather values.
            each?.Invoke();
        }
        // The condition is read once more here, so a condition that first holds on the last
        // allowed frame still passes.
        Assert.True(condition(), "not reached in " + seconds + " s");
    }

    [Fact]
    public void HelpWaitsForATapThenTheOpeningTheRunFollowsDragsAndTheAreasChangeOnTheWay()
    {
        // A stage 1 best of 0.25 is saved before the stage loads. The single SE_Best checked below
        // depends on it.
        PlayerPrefs.SetFloat("HIGH_SCORE_KEY_1", 0.25f);
        Enter(1);
        Run("wait 1");
        Assert.Equal(GameState.WaitOpening, State);
        Assert.True(Active("Help"));
        Assert.False(Active("TopUI"));
        // Before the tap, the kart waits at the origin and the top UI is hidden.
        Assert.Equal(Vector3.zero, Kart);

        Run("tap");
        Assert.Equal(GameState.Opening, State);
        Assert.False(Active("Help"));
        Assert.True(Active("TopUI") && Active("OpeningFallBody"));
        Run("wait 3");
        Assert.Equal(GameState.Playing, State);
        Assert.True(Printed("[sound] SE_Start") && Printed("[sound] SE_Break"));
        Assert.True(Active("RunBody") && !Active("OpeningFallBody"));
        var camera = Camera.main.transform;
        // The camera trails the kart by 3.07 along z, compared to one decimal place.
        Assert.Equal(Kart.z - 3.07f, camera.position.z, 1);

        // A drag steers the kart by the finger's way across; the camera follows at half the way.
        Run("drag 200");
        float x = Kart.x;
        // A 200-pixel drag moves the kart to between 1 and 1.5. The drag of −200 in the best-score
        // test lands near −1.2, the mirror of this.
        Assert.InRange(x, 1f, 1.5f);
        Assert.Equal(x / 2, camera.position.x, 2);
        Run("wait 0.5");
        // Half a second after the drag ends, x has not changed, so the kart keeps its lane with no
        // drift.
        Assert.Equal(x, Kart.x);
        float per = Find<MapManager>().GetDistancePer();
        // The bar shows the map's distance fraction to four decimals. The label shows it as a
        // whole percent: 0.184 becomes 18%.
        Assert.Equal(per, Find<UIProgressBar>().value, 4);
        Assert.Equal(Mathf.RoundToInt(per * 100) + "%", Text("DistanceLabel"));

        // The best line at 25% of the course plays SE_Best once; the switch point at 13 changes the
        // area: SE_Change, the background sprites and the floor and obstacle forms.
        var obstacle = Placed<Obstacle>(o => true);
        Assert.Equal("main_back_1", SpriteOf("StaticBack"));
        Assert.Equal("Obstacle1_1", MeshOf(obstacle.transform.Find("Child")));
        // By z = 14 the kart has crossed both the 25% line and the switch at 13, within one
        // second.
        Until(() => Kart.z > 14, 1);
        Assert.Equal(1, Count("[sound] SE_Best"));
        Assert.Equal(1, Count("[sound] SE_Change"));
        Assert.Equal("main_back_2", SpriteOf("StaticBack"));
        Assert.Equal("main_back_2_fog", SpriteOf("Fog"));
        // Only a floor beyond z = 14 is checked, since floors behind the switch may keep the first
        // area's tile.
        Assert.Equal("main_block_2", MeshOf(Placed<Floor>(f => f.transform.position.z > 14).transform.Find("Tile")));
        Assert.Equal("Obstacle1_2", MeshOf(obstacle.transform.Find("Child")));

        // Past the obstacle, a long drag left takes the kart by the stump into the fence.
        Until(() => Kart.z > 17.5f, 1);
        // At z > 17.5, past the first obstacle, a −530 drag puts the kart between −2.3 and −1.6.
        Run("drag -530");
        Assert.InRange(Kart.x, -2.3f, -1.6f);
        Until(() => State == GameState.GameOver, 2);
        // The run ends between z = 29 and 30. SE_Best has still played only once.
        Assert.InRange(Kart.z, 29f, 30f);
        Assert.Equal(1, Count("[sound] SE_Best"));
    }

    [Fact]
    public void PauseOnlyWhilePlayingStopsTimeShowsThePanelAndItsAdAndLeadsOnOrAway()
    {
        Enter(1);
        // Going to the background during WaitOpening leaves the state unchanged.
        Run("background");
        Assert.Equal(GameState.WaitOpening, State);
        // The pause button is clicked during the opening and does nothing there.
        Run("tap", "wait 0.5", "click PauseButton");
        Assert.Equal(GameState.Opening, State);
        // With 0.5 s plus 2.5 s after the tap, the opening is over, so this click pauses.
        Run("wait 2.5", "click PauseButton");
        Assert.Equal(GameState.Pause, State);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("PausePanel"));
        Assert.True(Printed("CommonPlugin.updateAd(10000)"));
        float z = Kart.z;
        Run("wait 1");
        // With the time scale at 0, a second of waiting leaves the kart's z exactly where it was.
        Assert.Equal(z, Kart.z);

        int mark = Output.Count;
        Run("click ResumeButton", "wait 0.5");
        Assert.Equal(GameState.Playing, State);
        Assert.False(Active("PausePanel"));
        // Only the last updateAd line after the mark is checked: resuming ends on updateAd(3).
        Assert.EndsWith("CommonPlugin.updateAd(3)", Output.Skip(mark).Last(l => l.Contains("updateAd")));
        // Half a second after resuming, the kart has gained more than 3 along z.
        Assert.True(Kart.z > z + 3);

        // While Playing, going to the background pauses the game and shows the panel, as the
        // button does.
        Run("background");
        Assert.Equal(GameState.Pause, State);
        Assert.True(Active("PausePanel"));
        Run("click ToStageSelectButton", "wait 0.5");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        // Leaving through the pause panel puts the time scale back to 1 for the next scene.
        Assert.Equal(1f, Time.timeScale);

        // This run starts from StageSelect's first page, so Stage1Button is clicked with no swipe.
        // The help still wants a tap before the opening.
        Run("click Stage1Button", "wait 0.2", "click LoadEndButton", "wait 0.5", "tap", "wait 3", "click PauseButton");
        Assert.Equal(GameState.Pause, State);
        mark = Output.Count;
        Run("click ToTitleButton", "wait 0.5");
        Assert.Equal("Title", Application.loadedLevelName);
        // Leaving for Title logs the pause ad being switched off.
        Assert.Contains(Output.Skip(mark), l => l.Contains("UpdatePauseAd : False"));
        Assert.Equal(1f, Time.timeScale);
        Run("wait 1.5");
        Assert.Contains(Output.Skip(mark), l => l.Contains("[sound] BGM_Title"));
        Run("click GameStartButton", "wait 1", "swipe left", "wait 1");
        // The check is made on the page of stage 2, reached by one swipe from Title's start
        // button.
        Assert.True(Obj("Stage2Button").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AnObstacleOrAFallEndsTheRunWithTheResultLabelThenResultHasTheScore()
    {
        // No drag is made, so the kart keeps the centre lane into the first obstacle.
        int mark = Begin(1);
        Until(() => State == GameState.GameOver, 3);
        // SE_Break must be new since the mark, apart from the opening's own SE_Break.
        Assert.True(PrintedSince(mark, "[sound] SE_Break") && Printed("[sound] SE_GameOver"));
        Assert.True(Active("CollisionDeathBody"));
        Assert.False(Active("ResultLabel"));
        Run("wait 1.3");
        // The result label appears only after about 1.3 s of game over.
        Assert.True(Active("ResultLabel"));
        Assert.Equal("38%", Text("ResultLabel"));
        // The crash body has been thrown above y = 0.5 by then.
        Assert.True(Obj("CollisionDeathBody").transform.position.y > 0.5f);
        // 1.3 s plus 1.7 s after game over, Result is loaded, and the score kept in CacheManager
        // is 0.38.
        Run("wait 1.7");
        Assert.Equal("Result", Application.loadedLevelName);
        Assert.Equal(0.38f, Find<CacheManager>().Score, 2);
        Assert.False(Find<CacheManager>().IsClear);
        Assert.Equal("38%", Text("ResultLabel"));

        // Retry needs no help; a drag off the right edge drops the kart.
        Run("click RetryButton", "wait 0.5");
        // Retry skips the help: the state is Opening straight away, with no tap.
        Assert.False(Active("Help"));
        Assert.Equal(GameState.Opening, State);
        Run("wait 3");
        mark = Output.Count;
        // A 500-pixel drag takes the kart past x = 2.5, off the right edge.
        Run("drag 500");
        Until(() => State == GameState.GameOver, 1);
        Assert.True(Kart.x > 2.5f);
        Assert.True(Active("EndingBody"));
        // The fall shows EndingBody and plays SE_GameOver but no SE_Break, unlike the crash above.
        Assert.False(PrintedSince(mark, "[sound] SE_Break"));
        Assert.True(PrintedSince(mark, "[sound] SE_GameOver"));
        // The expected text comes from the kart's z over a 40-unit course. For example, z = 15.2
        // gives 15.2 / 40 × 100 = 38, so "38%".
        string percent = Mathf.RoundToInt(Kart.z / 40 * 100) + "%";
        Run("wait 1.3");
        Assert.Equal(percent, Text("ResultLabel"));
        Run("wait 1.7");
        Assert.Equal("Result", Application.loadedLevelName);
        Assert.Equal(percent, Text("ResultLabel"));
    }

    [Fact]
    public void TheGoalClearsTheRunWithTheEndingCameraBodyAndLogoThenResultHasTheClear()
    {
        Begin(1);
        // The prefs file is fresh with no saved best, so the best line is hidden. SE_Best is later
        // never printed.
        Assert.False(Active("BestLine"));
        // The +200 drag lane (x between 1 and 1.5) runs clear to the goal within six seconds.
        Run("drag 200");
        Until(() => State == GameState.GameClear, 6);
        Assert.True(Printed("[sound] SE_Goal"));
        // At least one checker flag tip has gravity switched on when the goal is reached.
        Assert.Contains(Find<Goal>().GetComponentsInChildren<CheckerFlagTip>(), tip => tip.GetComponent<Rigidbody>().useGravity);
        // The clear runs at a quarter of normal speed, seen through EndingCamera, with the score
        // set to exactly 1.
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Equal("EndingCamera", Camera.main.transform.parent.name);
        Assert.True(Find<CacheManager>().IsClear);
        Assert.Equal(1f, Find<CacheManager>().Score);
        Assert.False(Active("ClearLogo"));

        Run("wait 3");
        Assert.Equal(1f, Time.timeScale);
        // Three seconds later the time scale is back to 1 and the camera is under CameraParent
        // again.
        Assert.Equal("CameraParent", Camera.main.transform.parent.name);
        Assert.True(Active("EndingBody") && !Active("RunBody"));
        // The ending recentres the kart at x = 0 and holds it still, as the unchanged z shows.
        Assert.Equal(0f, Kart.x);
        float z = Kart.z;
        Run("wait 0.5");
        Assert.Equal(z, Kart.z);
        Assert.True(Active("ClearLogo"));
        Assert.True(Find<Goal>().GetComponentsInChildren<ParticleSystem>().All(p => p.isPlaying));
        // At this point SE_Clear has not played yet. It plays within the next 1.5 s, and Result
        // follows a second later.
        Assert.False(Printed("[sound] SE_Clear"));
        Assert.False(Printed("SE_Best"));

        Run("wait 1.5");
        Assert.True(Printed("[sound] SE_Clear"));
        Run("wait 1");
        Assert.Equal("Result", Application.loadedLevelName);
        Assert.Equal("100%", Text("ResultLabel"));
        // A stage 1 clear offers the next level on Result.
        Assert.True(Active("NextLevelButton"));
    }

    [Fact]
    public void ARealRunSavesItsNewBestAndStageSelectShowsIt()
    {
        Begin(1);
        Run("drag -200");
        Until(() => State == GameState.GameOver, 4);
        // A −200 drag puts the kart near x = −1.2, a lane that ends between obstacles at 53%.
        Assert.Equal(-1.2f, Kart.x, 1);
        Run("wait 3.2");
        Assert.Equal("Result", Application.loadedLevelName);
        Assert.Equal("53%", Text("ResultLabel"));
        // Any score beats the empty prefs, so 0.53 is saved for stage 1 and Result shows the
        // new-record badge.
        Assert.Equal(0.53f, PlayerPrefs.GetFloat("HIGH_SCORE_KEY_1"), 2);
        Assert.True(Active("NewRecordBadge"));
        Run("click ToStageSelectButton", "wait 0.5");
        // StageSelect reads the saved best back from the prefs into stage 1's label.
        Assert.Equal("53%", Text("Stage1Best"));
    }

    [Fact]
    public void Stage2_TheColumnFallsUnderTheKartJumpFloorsLeapTheGapStonesFallTheBridgeHoldsObstacle2Kills()
    {
        int mark = Begin(2);
        // The column is captured before the run so its height can be read after the kart has gone
        // down with it.
        var column = Placed<MultipleFallFloor>(f => true);
        Until(() => State == GameState.GameOver, 2);
        Assert.InRange(Kart.z, 12f, 14f);
        // Game over comes between z = 12 and 14 with the column below y = −1.5, so the kart fell
        // with it. No SE_Break is printed.
        Assert.True(column.transform.position.y < -1.5f);
        Assert.False(PrintedSince(mark, "[sound] SE_Break"));

        // 3 s reaches Result. After Retry, with no help, 3.3 s covers the opening.
        Run("wait 3", "click RetryButton", "wait 3.3");
        Assert.Equal(GameState.Playing, State);
        Run("drag 200");
        Assert.True(Kart.x > 1f);
        Until(() => Kart.z > 14, 2);
        // Placed finds the column in the reloaded scene. Kept out of its lane, it is still at y =
        // 0.
        Assert.Equal(0f, Placed<MultipleFallFloor>(f => true).transform.position.y);
        Until(() => Kart.y > 1, 2);
        Assert.True(Printed("[sound] SE_Jump") && Active("JumpBody"));
        Until(() => Kart.z > 25, 1);
        // By z = 25 the kart is back at y = 0 after the jump.
        Assert.Equal(0f, Kart.y);
        Until(() => Kart.z > 38, 2);
        Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(SingleFallFloor)).Cast<SingleFallFloor>(),
            stone => Assert.Equal(stone.transform.position.x > 0, stone.transform.GetChild(0).localPosition.y < -0.5f));
        Until(() => Kart.z > 46, 2);
        // At z > 46 the kart is still at floor height and Playing.
        Assert.Equal(0f, Kart.y);
        Assert.Equal(GameState.Playing, State);
        // A fresh mark makes only the final obstacle's crash count for SE_Break.
        mark = Output.Count;
        Until(() => State == GameState.GameOver, 2);
        Assert.True(PrintedSince(mark, "[sound] SE_Break"));
        Assert.Equal("Obstacle2_6", MeshOf(Placed<Obstacle2>(o => true).transform.Find("Child")));
    }

    [Fact]
    public void Stage3_SpeedFloorsPushTheCannonShootsFloorsSlideInNearOrBySwitchAndSpikesComeUp()
    {
        int mark = Begin(3);
        Until(() => Kart.z > 11.5f, 2);
        // No drag has been made, so the move to x 0.7–0.9 came from the course itself.
        Assert.InRange(Kart.x, 0.7f, 0.9f);
        var auto = Placed<AutoMoveFloor>(f => true);
        // The moving floor is read at x = −2 now and at x = 1 after the flight, to three decimals.
        Assert.Equal(-2f, auto.transform.position.x);
        Until(() => Kart.y > 3, 1);
        Assert.True(Printed("[sound] SE_Launch") && Active("FlyBody"));
        // The cannon's effect is a spawned clone found by its name.
        Assert.NotNull(Obj("CannonEffect(Clone)"));
        Until(() => Kart.z > 29, 2);
        Assert.Equal(1f, auto.transform.position.x, 3);
        Assert.True(Active("RunBody"));
        var slide = Placed<SwitchMoveFloor>(f => true);
        // The sliding floor also goes from x = −2 to x = 1 by z = 41.
        Assert.Equal(-2f, slide.transform.position.x);
        Until(() => Kart.z > 41, 2);
        Assert.Equal(1f, slide.transform.position.x, 3);
        // The spike trap taken is the one at x = 1, the kart's lane. Its spikes rest at local y =
        // −1 and are at 0 by game over.
        var spikes = Placed<Toge>(t => t.transform.position.x == 1).transform.Find("Spikes");
        Assert.Equal(-1f, spikes.localPosition.y);
        Until(() => State == GameState.GameOver, 2);
        Assert.Equal(0f, spikes.localPosition.y);
        Assert.True(PrintedSince(mark, "[sound] SE_Break"));
    }

    [Fact]
    public void Stage3_AKartPastTheSpikesAtXMinus1CrossesTheLastFloorsItsOwnTilesToTheGoal()
    {
        Begin(3);
        // Left alone, the kart reaches z = 46.5 within eight seconds, past the spikes.
        Until(() => Kart.z > 46.5f, 8);
        Run("drag -300");
        // A −300 drag puts the kart near x = −1.
        Assert.Equal(-1f, Kart.x, 1);
        Until(() => State != GameState.Playing, 3);
        Assert.Equal(GameState.GameClear, State);
        var last = Placed<Floor>(f => f.transform.position.z == 58);
        // The floor at z = 58 has a child at x = −1 tagged FLOOR_CHILD, the tile the kart crosses.
        Assert.Contains(last.transform.Cast<Transform>(), tile => tile.position.x == -1 && tile.CompareTag(TagName.FLOOR_CHILD));
    }

    [Fact]
    public void Stage4_SpaceKartPassesASwingingBallADroneAMissileWithItsShadowAndIsCrushedByAFallingBlock()
    {
        int mark = Begin(4);
        var foot = Find<Player>().transform.Find("RunBody").Find("left_foot");
        // Assert.Same compares by reference, so the foot must use the very mesh loaded from the
        // Space folder.
        Assert.Same(Resources.Load<Mesh>("Prefab/Mesh/Player/Space/left_foot"), foot.GetComponent<MeshFilter>().sharedMesh);
        Assert.Equal("main_block_boost_1", MeshOf(Placed<ObstacleFloor>(f => true).transform.Find("Tile")));
        Until(() => Kart.z > 9, 1);
        var drone = Placed<HoveringObstacle>(h => true);
        // The drone starts at x = 2 and is at x = 1 by z = 26.
        Assert.Equal(2f, drone.transform.position.x);
        var ballX = new List<float>();
        var blockY = new List<float>();
        // The ball's x is sampled every frame up to z = 26. The whole swing must span −2 to −1.
        Until(() => Kart.z > 26, 3, () => ballX.Add(Placed<IronBall>(b => true).transform.Find("Ball").position.x));
        Assert.Equal(1f, drone.transform.position.x, 3);
        var missile = Placed<Missile>(m => true);
        // The block taken is the one in the x = 1 lane. Its heights sampled up to z = 40 must
        // reach 2 and end at 0.
        var block = Placed<FallingObstacle>(f => f.transform.position.x == 1);
        Until(() => Kart.z > 40, 2, () => blockY.Add(block.transform.position.y));
        Assert.Equal(-2f, ballX.Min(), 1);
        Assert.Equal(-1f, ballX.Max(), 1);
        Assert.Equal(2f, blockY.Max(), 2);
        Assert.Equal(0f, blockY.Last(), 2);
        // The missile is at z = 32 with its shadow's renderer on.
        Assert.Equal(32f, missile.transform.position.z, 2);
        var shadow = missile.GetComponentInChildren<Shadow>();
        Assert.True(shadow.GetComponent<MeshRenderer>().enabled);
        Until(() => State == GameState.GameOver, 2);
        // The run ends between z = 48 and 50 with SE_Break.
        Assert.InRange(Kart.z, 48f, 50f);
        Assert.True(PrintedSince(mark, "[sound] SE_Break"));
    }

    [Fact]
    public void Stage5_TheTrapPunchesTheHammersSwingAndTurnTheCrossSpinsAndTheLastAreaLooksLikeTheFirst()
    {
        int mark = Begin(5);
        Assert.Equal("main_back_13", SpriteOf("StaticBack"));
        float z = Kart.z;
        Run("wait 1");
        // One second covers 7.1 × 1.2 = 8.52 units along z, checked to one decimal place.
        Assert.Equal(7.1f * 1.2f, Kart.z - z, 1);
        var hand = Placed<TrapBox>(t => true).transform.GetChild(0);
        // The trap's first child starts at local x = 0.01 and is at −0.9 shortly after the kart
        // passes z = 14.
        Assert.Equal(0.01f, hand.localPosition.x, 3);
        Until(() => Kart.z > 14, 1);
        Run("wait 0.2");
        Assert.Equal(-0.9f, hand.localPosition.x, 3);

        var swings = new HashSet<int>();
        var turns = new HashSet<int>();
        var spins = new HashSet<int>();
        var backs = new HashSet<string>();
        // Each frame until game over, the background and the angles are sampled. The hammers are
        // read only over the z ranges given.
        Until(() => State == GameState.GameOver, 5, () =>
        {
            backs.Add(SpriteOf("StaticBack"));
            if (Kart.z < 33) swings.Add(Mathf.RoundToInt(Placed<VerticalHammer>(h => true).transform.eulerAngles.z));
            if (Kart.z > 20 && Kart.z < 43) turns.Add(Mathf.RoundToInt(Placed<HorizontalHammer>(h => true).transform.eulerAngles.y));
            // Dividing the y angle by 90 and rounding gives a quarter-turn index: 271° → 3.01 → 3,
            // and 359° → 4 → 0 after `% 4`. Four distinct indices mean all four quarters were
            // seen.
            if (Kart.z > 30) spins.Add(Mathf.RoundToInt(Placed<CrossObstacle>(c => true).transform.eulerAngles.y / 90) % 4);
        });
        Assert.Contains(0, swings);
        Assert.Contains(180, swings);
        Assert.Contains(0, turns);
        Assert.Contains(180, turns);
        Assert.Equal(4, spins.Count);
        Assert.Contains("main_back_14", backs);
        // Area 14 was shown on the way, yet the run ends showing main_back_13 again after two area
        // changes.
        Assert.Equal("main_back_13", SpriteOf("StaticBack"));
        Assert.Equal(2, Count("[sound] SE_Change"));
        // Game over comes between z = 43 and 46 with SE_Break.
        Assert.InRange(Kart.z, 43f, 46f);
        Assert.True(PrintedSince(mark, "[sound] SE_Break"));
    }

    [Fact]
    public void Stage6_FloorsChangeTheirLookOneLaserGoesOffAndOneComesOnNearTheGuillotineDropsAndTheSnakeCrawlsIntoTheKart()
    {
        int mark = Begin(6);
        Assert.Equal("main_block_14", MeshOf(Placed<Floor>(f => true).transform.Find("Tile")));
        var first = Placed<Laser>(l => true).transform.Find("Beam").gameObject;
        Assert.True(first.activeSelf);
        Until(() => Kart.z > 6, 1);
        // The first beam is on at the start and off once the kart passes z = 6.
        Assert.False(first.activeSelf);
        Until(() => Kart.z > 15, 2);
        // The second beam, the laser at z = 24, is off until the kart passes z = 16.
        var second = Placed<Laser>(l => l.transform.position.z == 24).transform.Find("Beam").gameObject;
        Assert.False(second.activeSelf);
        Until(() => Kart.z > 16, 1);
        Assert.True(second.activeSelf);

        var heights = new HashSet<float>();
        Until(() => Kart.z > 30, 2, () => heights.Add((float)Math.Round(Placed<Guillotine>(g => true).transform.Find("Blade").localPosition.y, 2)));
        // The heights are rounded to two decimals so that exact values compare. Subset requires
        // all three heights among those sampled.
        Assert.Subset(heights, new HashSet<float> { 1.25f, 0.5f, -0.25f });
        Assert.Equal("main_block_15", MeshOf(Placed<Floor>(f => f.transform.position.z > 30).transform.Find("Tile")));
        var snake = Placed<Snake>(s => true).transform;
        // Every part of the snake carries the OBSTACLE tag. Its first part starts at local x = 0
        // and has moved by game over.
        Assert.All(snake.Cast<Transform>(), part => Assert.Equal(TagName.OBSTACLE, part.tag));
        Assert.Equal(0f, snake.GetChild(0).localPosition.x);
        Until(() => State == GameState.GameOver, 3);
        Assert.NotEqual(0f, snake.GetChild(0).localPosition.x);
        // The run ends between z = 40 and 46 with SE_Break.
        Assert.InRange(Kart.z, 40f, 46f);
        Assert.True(PrintedSince(mark, "[sound] SE_Break"));
    }

    [Fact]
    public void EveryStageRunsFromSpawnToAGoalAtItsGoalPointThroughThreeAreasAndTheStagesHoldEveryType()
    {
        // The game is started before the stage data is loaded through Resources.
        Start();
        var types = new HashSet<MapObjectType>();
        for (int no = 1; no <= 6; no++)
        {
            var data = Resources.Load<StageData>("Data/Stage" + no);
            Assert.Equal(Vector3.zero, data.SpwanPoint);
            // Two switch points split each stage into three areas. Both lie between z = 1 and the
            // goal's z.
            Assert.Equal(2, data.SwitchAreaPointList.Count);
            Assert.All(data.SwitchAreaPointList, z => Assert.InRange(z, 1, data.GoalPoint.z));
            // Each stage has a Goal object placed exactly at its GoalPoint.
            Assert.Contains(data.ObjectDataList, o => o.ObjectType == MapObjectType.Goal && o.Position == data.GoalPoint);
            Assert.All(data.ObjectDataList, o => Assert.Equal(Quaternion.identity, o.Rotation));
            types.UnionWith(data.ObjectDataList.Select(o => o.ObjectType));
        }
        // All six stages together must use as many distinct types as the enum has values.
        Assert.Equal(Enum.GetValues(typeof(MapObjectType)).Length, types.Count);
    }
}
