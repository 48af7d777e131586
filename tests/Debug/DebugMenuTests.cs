/*
 * Drives the debug menu the way a player would, and checks what each page changes in the game.
 * Open presses the menu button and then the main page's row for a page. Flip inverts a toggle so
 * that its change event fires, and Type sets an input's text and ends the edit. Engine.RunSeconds
 * or Engine.Step let frames pass before game state, on-screen text or console output is checked.
 * The master url is kept at construction and put back in Dispose, because one test points it at a
 * local server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class DebugMenuTests : GameTest
{
    const string Main = "DebugMenu/MainMenu_Menu";

    /// <summary>A race started, a second under way.</summary>
    static new void StartRace()
    {
        GameTest.StartRace();
        Engine.RunSeconds(1);
    }

    static readonly string[] Pages = { "Ad", "InGame", "Player", "Time", "MasterData", "Crashlytics" };

    /// <summary>The menu's button, then the main page's row for the page; returns the page's list path.</summary>
    static string Open(string page)
    {
        Click("DebugMenu/_btn");
        Click($"{Main}/list/item{Array.IndexOf(Pages, page)}");
        return $"DebugMenu/{page}/{page}_Menu/list";
    }

    /// <summary>
    /// Inverting always changes the value, so each call fires onValueChanged once, whether the
    /// toggle was on or off.
    /// </summary>
    static void Flip(string path) => Find(path).GetComponent<Toggle>().isOn ^= true;
    static void Type(string path, string text)
    {
        var input = Find(path).GetComponent<InputField>();
        input.text = text;
        // Setting text fires only onValueChanged, so onEndEdit is invoked as well for handlers
        // that act when editing ends.
        input.onEndEdit.Invoke(text);
    }

    readonly string masterUrl = GRGameSettings.Instance.MasterUrl;

    public override void Dispose()
    {
        GRGameSettings.Instance.MasterUrl = masterUrl;
        base.Dispose();
    }

    static int StageNum => GameService.Player.Info.CurrentStageNum;

    [Fact]
    public void TheButtonOpensTheMainPageWhichMovesBetweenThePages()
    {
        FirstLaunch();
        Assert.True(Find("DebugMenu/_btn").activeInHierarchy);
        Assert.False(Find(Main).activeSelf);
        Assert.All(Pages, p => Assert.False(Find($"DebugMenu/{p}/{p}_Menu").activeSelf));
        Click("DebugMenu/_btn");
        Assert.Equal(Pages, Enumerable.Range(0, Pages.Length).Select(i => Text($"{Main}/list/item{i}").Trim()));
        var ad = Open("Ad");
        Assert.True(Find(ad).activeInHierarchy);
        Assert.False(Find(Main).activeSelf);
        Open("Crashlytics");
        Assert.False(Find(ad).activeInHierarchy);
        Assert.True(Find("DebugMenu/Crashlytics/Crashlytics_Menu").activeSelf);
    }

    [Fact]
    public void AdPageShowsAndHidesTheBannersAndPlaysTheAds()
    {
        FirstLaunch();
        var list = Open("Ad");
        // The first two rows are each flipped twice, once to show and once to hide, so both lines
        // appear in the log.
        Flip(list + "/item0");
        Flip(list + "/item1");
        Flip(list + "/item0");
        Flip(list + "/item1");
        Flip(list + "/item2");
        Flip(list + "/item3");
        Engine.RunSeconds(1);
        Flip(list + "/item4");
        var log = Output.ToString();
        foreach (var line in new[] { "MAX: show MREC", "MAX: show banner", "MAX: hide MREC", "MAX: hide banner", "MAX: show app open ad", "ShowAd RewardVideo", "MAX: show rewarded ad", "OnClose Interstitial" })
            Assert.Contains(line, log);
        Assert.Contains("MAX: load app open ad", log[log.IndexOf("MAX: show app open ad")..]); // its close loads the next
    }

    [Fact]
    public void InGamePageMovesTheRacersFillsTheGaugeAndForcesGameOver()
    {
        StartRace();
        var list = Open("InGame");
        var (player, npc, fields) = (CharacterManager.Instance.CharacterList[0], CharacterManager.Instance.CharacterList[1], StageManager.Instance.FieldList);
        var blocks = player.Model.BlockCount.Value;
        Flip(list + "/item4");
        // Row 4 adds ten blocks to the player.
        Assert.Equal(blocks + 10, player.Model.BlockCount.Value);
        Flip(list + "/item1");
        Flip(list + "/item2");
        Assert.True(player.Model.CurrentField == fields[^1] && npc.Model.CurrentField == fields[^1]);
        // The NPC sits at the first waypoint of the last field, matched to one decimal place.
        Assert.Equal(fields[^1].getWayPoint[0].transform.position.z, npc.transform.position.z, 1);
        Flip(list + "/item3");
        // Row 3 forces a game over, and its panel shows within three seconds.
        Engine.RunSeconds(3);
        Assert.True(Find("InGame/_view/_gameOverPanel").activeSelf);
    }

    [Fact]
    public void InGamePageForcesAClear()
    {
        StartRace();
        Flip(Open("InGame") + "/item0");
        Engine.RunSeconds(3);
        Assert.Equal(InGameState.Clear, InGameManager.Instance.CurrentInGameState.Value);
        Assert.True(Find("InGame/_view/_clearPanel").activeSelf);
    }

    [Fact]
    public void PlayerPageAddsCoinsAndRestartsTheRaceOnTheStageSet()
    {
        FirstLaunch();
        var list = Open("Player");
        // A non-numeric entry comes first; the coin count then reflects only the numeric entry,
        // 50.
        Type(list + "/item1", "abc");
        Type(list + "/item1", "50");
        Assert.Equal(50, GameService.Player.Info.Coin);
        Assert.Equal("CoinNum 値:50", Text(list + "/item1"));
        Type(list + "/item2", "3");
        Engine.RunSeconds(2);
        Assert.Equal("STAGE-3", Text(Home + "/_stageLevelText"));
        Click(list + "/item5");
        Engine.RunSeconds(2);
        Assert.Equal("STAGE-2", Text(Home + "/_stageLevelText"));
        // From stage 2, row 3 steps up to 3 and row 4 keeps it there; the last test shows that row
        // 3 also wraps from 5 to 1.
        Click(list + "/item3");
        Engine.RunSeconds(2);
        Click(list + "/item4");
        Engine.RunSeconds(2);
        Assert.Equal((3, "STAGE-3"), (StageNum, Text(Home + "/_stageLevelText")));
        Restart();
        Assert.Equal(3, StageNum); // kept in player data
    }

    [Fact]
    public void TimePageChangesTheTimeScaleAndItsToggleShowsTheManualClockKeptAcrossRuns()
    {
        FirstLaunch();
        var list = Open("Time");
        Click(list + "/item1");
        // Row 1 adds 0.1 to a scale of 1, compared to three decimals; row 6 then puts it back to
        // 1.
        Assert.Equal(1.1f, UnityEngine.Time.timeScale, 3);
        Click(list + "/item6");
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        const string clock = "DebugMenu/Time/Time_Menu/settable_execution/ManualTimeMenu_Menu";
        Assert.False(Find(clock).activeSelf);
        Flip(list + "/item7");
        Assert.True(Find(clock).activeSelf);
        var today = TimeService.Instance.GetJstDateTime().Date;
        Click(clock + "/list/item2/plus");
        Assert.Equal(today.AddDays(1), TimeService.Instance.GetJstDateTime().Date);
        // The manual clock, moved on by the plus button, still gives tomorrow after a restart.
        Restart(10);
        Assert.Equal(today.AddDays(1), TimeService.Instance.GetJstDateTime().Date);
    }

    [Fact]
    public void MasterDataPageDownloadsFromTheMasterUrlAppliesResetsAndDeletes()
    {
        FirstLaunch();
        var paths = new List<string>();
        using var listener = ServeMaster(paths, out var master);
        GRGameSettings.Instance.MasterUrl = listener.Prefixes.Single() + "master";
        var list = Open("MasterData");
        void Download(int times)
        {
            Flip(list + "/item0");
            // Split gives one more part than there are logged downloads, so the loop runs until
            // the given count has logged, for at most about three seconds.
            for (var i = 0; i < 300 && Output.ToString().Split("master data downloaded").Length <= times; i++) { Engine.Step(); System.Threading.Thread.Sleep(10); }
        }
        Download(1);
        // The server thread appends to paths, so the list is read under the same lock; Version is
        // asked for before Game.
        lock (paths) Assert.Equal(new[] { "/master/Version", "/master/Game" }, paths);
        Flip(list + "/item1");
        Assert.Equal("SERVED", GameService.Database.Word.Values[0].Text);
        Flip(list + "/item2");
        Assert.True(DebugService.IsForceUpdateMaster);
        Flip(list + "/item3");
        Assert.False(File.Exists(Shared.Database.SQLiteHelper.Define.DatabasePath));
        // master is the node the server serialises on each request, so this edit changes the next
        // download without restarting the server.
        master["Game"]["Word"]["Records"][0][2] = "AGAIN";
        Download(2);
        Flip(list + "/item1");
        Assert.Equal("AGAIN", GameService.Database.Word.Values[0].Text);
    }

    [Fact]
    public void CrashlyticsPageSendsTheTestCrashToTheStandIn()
    {
        FirstLaunch();
        Flip(Open("Crashlytics") + "/item0");
        Assert.Contains("Firebase: crashlytics exception Exception: Test crash from the debug menu", Output.ToString());
    }

    [Fact]
    public void TheManualClockStepsAcrossAMonthEnd()
    {
        FirstLaunch();
        DebugService.ManualTime = new DateTime(2027, 1, 31, 12, 0, 0);
        var list = Open("Time");
        Flip(list + "/item7");
        const string clock = "DebugMenu/Time/Time_Menu/settable_execution/ManualTimeMenu_Menu/list";
        Click(clock + "/item2/plus");
        Assert.Equal(new DateTime(2027, 2, 1), TimeService.Instance.GetJstDateTime().Date);
        Assert.Equal(("月 ☆☆2☆☆", "日 ☆☆1☆☆"), (Text(clock + "/item1"), Text(clock + "/item2")));
        Click(clock + "/item2/minus");
        Click(clock + "/item1/plus");
        // Stepping the month from January 31 lands on February 28, the last day of the shorter
        // month.
        Assert.Equal(new DateTime(2027, 2, 28), TimeService.Instance.GetJstDateTime().Date);
    }

    [Fact]
    public void WithFieldSettingOffAndNoFieldsListedItemsAndTrapsStayAllowed()
    {
        Start(3);
        var debug = InGameDebugManager.Instance;
        Assert.False(debug.IsFieldSpecify);
        // With field setting off, a null field list allows shortcuts, speed-ups and needle traps
        // alike.
        Assert.True(debug.ShouldShortCutItem(0, null));
        Assert.True(debug.ShouldSpeedUpItem(0, null));
        Assert.True(debug.ShouldNeedleTrap(0, null));
    }

    [Fact]
    public void TheStageNumberStopsAtOneAndWrapsPastTheLast()
    {
        FirstLaunch();
        var list = Open("Player");
        Click(list + "/item5");
        Engine.RunSeconds(2);
        // Stepping down from stage 1 logs a warning and leaves the stage at 1. Typing 99 gives the
        // last stage, 5, and stepping up from there wraps to 1.
        Assert.Contains("現在のステージが1未満になります。", Output.ToString());
        Assert.Equal(1, StageNum);
        Type(list + "/item2", "99");
        Engine.RunSeconds(2);
        Assert.Equal(5, StageNum);
        Click(list + "/item3");
        Engine.RunSeconds(2);
        Assert.Equal((1, "STAGE-1"), (StageNum, Text(Home + "/_stageLevelText")));
    }
}
