/*
 * Checks what follows a race: the clear and game-over coin payouts, the bonus roulette and its
 * multiplier, and the skin popup offered every third cleared stage. It also covers the item and
 * treasure popups, the home reward button's boosted start and its later ad mode, and the flag that
 * picks a material by id. Payouts are read back from the player's coin total, and some are checked
 * again after a restart to show they were saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
    const string ClearPanelPath = "InGame/_view/_clearPanel";
    const string GameOverPanelPath = "InGame/_view/_gameOverPanel";

    /// <summary>
    /// Reads the player's coin total anew on each access.
    /// </summary>
    static int Coin => GameService.Player.Info.Coin;

    /// <summary>
    /// Two clicks, then five steps with a press each. A button that paid or played on every press
    /// would exceed the amounts the tests expect.
    /// </summary>
    static void PressOften(string path)
    {
        Click(path);
        Click(path);
        for (var i = 0; i < 5; i++)
        {
            Engine.Step();
            Press(path);
        }
    }

    [Fact]
    public void AClearShowsAndPaysTheStageCoinsAndTheRouletteMultipliesThemOnceForKeeps()
    {
        StartRace();
        RunUntil(() => Find(ClearPanelPath).activeSelf, 20);
        Engine.RunSeconds(1);
        // Stage 1 pays 50 coins on clear, and the roulette has six cells.
        Assert.Equal("50", Text(ClearPanelPath + "/_coinText"));
        Assert.Equal(50, Coin);
        Assert.Equal(6, Find(ClearPanelPath + "/_cellParentTrn").transform.childCount);
        PressOften(ClearPanelPath + "/_rewardBtn");
        // The goal's slow motion (0.6) still runs: the barrage and its message take 5 s.
        Engine.RunSeconds(5);
        PressOften(ClearPanelPath + "/_rewardBtn");
        Engine.RunSeconds(1);
        Assert.Contains("rewarded ad", Output.ToString());
        var reward = Coin - 50;
        // The bonus is 50 times one of the six rates, divided by ten in integer arithmetic; for
        // example, rate 15 gives 75 and rate 40 gives 200.
        Assert.Contains(reward, new[] { 15, 20, 25, 30, 40, 50 }.Select(rate => 50 * rate / 10));
        Assert.Equal($"You got {reward} coins!", Text(ClearPanelPath + "/_getCoinText"));
        // After one payout, the reward button is no longer interactable.
        Assert.False(Find(ClearPanelPath + "/_rewardBtn").GetComponent<Button>().interactable);
        Click(ClearPanelPath + "/_nextBtn");
        Engine.RunSeconds(1);
        Assert.Equal("STAGE-2", Text(Home + "/_stageLevelText"));
        // The total is checked again after a restart, so both payouts were saved.
        Restart(7);
        Assert.Equal(50 + reward, Coin);
    }

    [Fact]
    public void TheRouletteRateIsTheMultiplierOfTheRowWhoseCellHasTheDrawnColour()
    {
        StartRace();
        RunUntil(() => Find(ClearPanelPath).activeSelf, 20);
        Engine.RunSeconds(1);
        var panel = Find(ClearPanelPath).GetComponent<ClearPanel>();
        var rows = panel.MagnifyRateList;
        // The cells' colours move one row on, so each colour now answers with another multiplier.
        var colours = rows.Select(r => r._cellOn.color).ToList();
        // Row i takes row i+1's colour, and the last row takes row 0's.
        for (var i = 0; i < rows.Count; i++) rows[i]._cellOn.color = colours[(i + 1) % rows.Count];
        Click(ClearPanelPath + "/_rewardBtn");
        Engine.RunSeconds(3);
        // The drawn slot's cell shows the colour whose row gives the multiplier.
        var drawn = Find(ClearPanelPath + "/_cellParentTrn").transform.GetChild(panel.BonusRateIndex).GetComponent<Image>().color;
        var rate = rows.Single(r => r._cellOn.color == drawn).Value;
        Assert.Equal(50 + 50 * rate / 10, Coin);
    }

    [Fact]
    public void TheRouletteCellsStandMirroredAndNextBeforeTheRewardMovesOnOnce()
    {
        StartRace();
        RunUntil(() => Find(ClearPanelPath).activeSelf, 20);
        var wheel = Find(ClearPanelPath + "/_bonusRouletteParentTrn").transform;
        // Angles are rounded and wrapped into 0 to 360, so that -30 and 330 compare equal.
        var angles = Enumerable.Range(0, wheel.childCount).Select(i => (MathF.Round(wheel.GetChild(i).localEulerAngles.z) + 360) % 360);
        Assert.Equal(new[] { 0f, 330f, 300f, 180f, 60f, 30f }, angles);
        // Next before the reward: the panel's timer does not move on a second time.
        var nexts = 0;
        Find(ClearPanelPath).GetComponent<ClearPanel>().NextAction = () => nexts++;
        Click(ClearPanelPath + "/_nextBtn");
        // The goal's slow motion (0.6) still runs: the 10 s timer would end within 17 s.
        Engine.RunSeconds(18);
        // Exactly one call: the click and the expired timer together move on only once.
        Assert.Equal(1, nexts);
    }

    [Fact]
    public void GameOverAddCoinAndSkipLevelEachPlayTheAdAndPayOnceThenNextReplays()
    {
        StartRace();
        // This timing and the leftward drag steer the player into the hole for a game over.
        Engine.RunSeconds(5.5f);
        Drag(-100, 0.4f);
        RunUntil(() => Find(GameOverPanelPath).activeSelf, 6);
        PressOften(GameOverPanelPath + "/_addCoinBtn");
        // Add-coin pays 25 once despite the repeated presses.
        Assert.Equal(25, Coin);
        PressOften(GameOverPanelPath + "/_skipLevelBtn");
        // Skip-level adds 1 * 10 + 50 = 60 at once, for a total of 85.
        Assert.Equal(25 + 1 * 10 + 50, Coin);
        Engine.RunSeconds(3);
        // Three seconds later the total has not grown, and the message reports the 60.
        Assert.Equal(85, Coin);
        Assert.Equal("You got 60 coins!", Text(GameOverPanelPath + "/_multText"));
        Click(GameOverPanelPath + "/_nextBtn");
        Engine.Step(2);
        Assert.Equal("STAGE-1", Text(Home + "/_stageLevelText"));
    }

    /// <summary>A clear at the given stage (straight through the race owner), then the panel's wait.</summary>
    static void ClearAt(int stage)
    {
        // The stage number is saved before Restart so the reloaded scene starts there; Clear is
        // then called without racing.
        GameService.Player.Info.CurrentStageNum = stage;
        GameService.Player.Save();
        Restart(7);
        InGameManager.Instance.Clear();
        Engine.RunSeconds(2);
    }

    [Fact]
    public void EveryThirdStageTheSkinPopupOffersAMissingSkinAndTakingItUnlocksIt()
    {
        FirstLaunch();
        // A clear at stage 2 brings no popup, while one at stage 3 does.
        ClearAt(2);
        Assert.Null(Engine.Find("NormalSkinPopup(Clone)"));
        ClearAt(3);
        var skin = Find("NormalSkinPopup(Clone)").GetComponent<NormalSkinPopup>().Skin;
        // The offered skin starts locked, and the get button unlocks it.
        Assert.False(GRGameManager.Instance.SkinService.IsPlayerUnlock(skin.Id));
        Click("NormalSkinPopup(Clone)/_getBtn");
        Assert.True(GRGameManager.Instance.SkinService.IsPlayerUnlock(skin.Id));
        Engine.RunSeconds(2);
        Assert.Null(Engine.Find("NormalSkinPopup(Clone)"));
        // With every skin owned, nothing is offered.
        foreach (var s in GameService.Database.Skins) GRGameManager.Instance.SkinService.CreatePlayerSkin(s.Id);
        // With every skin created for the player, a stage 6 clear shows only the clear panel.
        ClearAt(6);
        Assert.True(Find(ClearPanelPath).activeSelf);
        Assert.Null(Engine.Find("NormalSkinPopup(Clone)"));
    }

    [Fact]
    public void TheItemReviewAndTreasurePopupsWorkWhenCalledAndPayIntoPlayerData()
    {
        FirstLaunch();
        var view = Find("InGame/_view").GetComponent<InGameView>();
        // The popup coroutine runs on the view itself, and its close button removes the popup.
        view.StartCoroutine(view.ShowItemPopup());
        Engine.Step();
        Click("ItemPopup(Clone)/CloseBtn");
        Engine.Step();
        Assert.Null(Find("ItemPopup(Clone)"));
        view.StartCoroutine(view.ShowItemPopup());
        Engine.Step();
        var skin = GRGameManager.Instance.SkinService.GetLockSkinGacha();
        Click("ItemPopup(Clone)/GetBtn");
        // The skin read just before the get button ends up unlocked.
        Assert.True(GRGameManager.Instance.SkinService.IsPlayerUnlock(skin.Id));
        view.StartCoroutine(view.ShowReviewPopup());
        Engine.RunSeconds(2.5f);
        // After 2.5 s, PlayerPrefs holds 1 under the popup's key.
        Assert.Equal(1, PlayerPrefs.GetInt("IsReview"));
        view.StartCoroutine(view.ShowTreasurePopup());
        RunUntil(() => Engine.Find("TressurePopup(Clone)") != null, 6);
        Click("TressurePopup(Clone)/_openBtn");
        // The total equals the first BoxCoin entry's coins, so nothing else has been paid by this
        // point.
        Assert.Equal(GameService.Database.BoxCoin.Values[0].Coin, Coin);
        Assert.Null(Find("ItemPopup(Clone)")); // hidden after the get's lottery
    }

    [Fact]
    public void TheHomeRewardButtonStartsABoostedRaceThatCountsDownThenOffersTheAd()
    {
        FirstLaunch();
        var name = Find(Home + "/_nameInputField").GetComponent<InputField>();
        name.text = "Bob";
        name.onEndEdit.Invoke("Bob");
        // With a name set, the reward button starts the race at once with the boost on.
        Click(Home + "/_rewardBtn/_rewardBtn");
        Assert.Equal(InGameState.PLAYING, InGameManager.Instance.CurrentInGameState.Value);
        Assert.True(GRGameManager.Instance.StageService.IsBoostStart);
        Engine.RunSeconds(1.5f);
        // At 1.5 s, the countdown shows 1.
        Assert.Equal("1", Text(Home + "/_rewardBtn/_boostText"));
        Engine.RunSeconds(2);
        // Once the boost ends, the player leads the first NPC by more than 5 units in z.
        Assert.False(GRGameManager.Instance.StageService.IsBoostStart);
        var racers = CharacterManager.Instance.CharacterList;
        Assert.True(racers[0].transform.position.z > racers[1].transform.position.z + 5f);
        // Once the reward countdown ends, the button plays the reward ad instead and waits.
        Restart(7);
        // Running one second past AutoAdInterval ends the reward countdown, so the active image
        // shows instead of the loading one.
        Engine.RunSeconds(InGameManager.Instance.Order.AutoAdInterval + 1);
        Assert.True(Find(Home + "/_rewardBtn/_activeImageTrn").activeSelf);
        Assert.False(Find(Home + "/_rewardBtn/_loadingImageTrn").activeSelf);
        // Now a click plays a rewarded ad without a boost and disables the button.
        Click(Home + "/_rewardBtn/_rewardBtn");
        Assert.False(GRGameManager.Instance.StageService.IsBoostStart);
        Assert.False(Find(Home + "/_rewardBtn/_rewardBtn").GetComponent<Button>().interactable);
        Assert.Contains("show rewarded ad", Output.ToString());
    }

    [Fact]
    public void TheHomeRewardButtonSpinsWhileTheRewardCountsDownAndStopsWithItsScene()
    {
        FirstLaunch();
        // The reward countdown is still running right after launch.
        Assert.True(InGameManager.Instance.RemainSecondReward > 0);
        var spinner = Find(Home + "/_rewardBtn/_loadingImageTrn").transform;
        Assert.True(spinner.gameObject.activeSelf);
        Assert.False(Find(Home + "/_rewardBtn/_activeImageTrn").activeSelf);
        var angle = spinner.localEulerAngles;
        Engine.Step();
        Assert.NotEqual(angle, spinner.localEulerAngles);
        // The main scene reloads: the old button's spinner stops with it.
        SceneChange.Instance.SingleLoad("Main");
        Engine.RunSeconds(1);
        angle = spinner.localEulerAngles;
        Engine.Step();
        Assert.Equal(angle, spinner.localEulerAngles);
    }

    [Fact]
    public void TheAdsFlagPutsTheClothOfItsIdOnItsRenderers()
    {
        Start(3);
        var flag = new GameObject("Flag").AddComponent<AdsFlag>();
        var renderer = flag.gameObject.AddComponent<MeshRenderer>();
        // The private renderer list is set by reflection, so Init has a renderer to change.
        typeof(AdsFlag).GetField("_renderers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(flag, new System.Collections.Generic.List<Renderer> { renderer });
        flag.Init(3);
        // Init(3) gives the renderer a material named Cloth_3.
        Assert.Equal("Cloth_3", renderer.material.name);
    }
}
