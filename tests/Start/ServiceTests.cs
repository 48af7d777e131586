/*
 * Calls the game's services directly after a plain boot with no consent popups, and checks their
 * results against the loaded database and the captured console output. Some tests edit the
 * database lists or make new StageService instances; a new instance starts with no recent-stage
 * queue unless SetStageQueue fills it. Private members are reached by reflection to set a start
 * time or to call the mailer with a chosen address.
 */
using System;
using System.Linq;
using Shared.Database.Game;
using Shared.Database.Player;
using UniRx;
using UnityEngine.StandIn;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void StageOrderTypesPickFixedWeightedOrNothing()
    {
        Start();
        var stages = GRGameManager.Instance.StageService;
        // Type 1 returns exactly the stage the order names.
        var fixedOrder = GameService.Database.StageOrders.First(o => o.Type == 1);
        Assert.Equal(fixedOrder.StageId, stages.GetUnlockStageDTOByOrder(fixedOrder).Id);
        var random = stages.GetUnlockStageDTOByOrder(new StageOrderDTO { Type = 2 });
        Assert.Contains(random.Id, GameService.Database.Stages.Select(s => s.Id));
        // Any other type gives a blank stage with Id 0 and logs the message checked below.
        var blank = stages.GetUnlockStageDTOByOrder(new StageOrderDTO { Type = 7 });
        Assert.Equal(0, blank.Id);
        Assert.Contains("存在しないステージタイプ", Output.ToString());
    }

    [Fact]
    public void RecentFixedBoostStageIsLeftOutOfTheRandomDraw()
    {
        Start();
        var boost = GameService.Database.Stages.First(s => s.BoostType > 0);
        // The first order becomes type 3 and points at a boost stage.
        GameService.Database.StageOrders.First().Type = 3;
        GameService.Database.StageOrders.First().StageId = boost.Id;
        var drawn = Enumerable.Range(0, 20).Select(_ =>
        {
            var stages = new StageService();
            // With that stage queued, none of 20 draws may return it; the next line shows that
            // draws without the queue can.
            stages.SetStageQueue(boost);
            return stages.GetUnlockStageDTOByOrder(new StageOrderDTO { Type = 2 }).Id;
        }).ToList();
        Assert.DoesNotContain(boost.Id, drawn);
        Assert.Contains(boost.Id, Enumerable.Range(0, 20).Select(_ => new StageService().GetUnlockStageDTOByOrder(new StageOrderDTO { Type = 2 }).Id));
    }

    [Fact]
    public void WithMoreThanTenNormalStagesEachCanBeDrawnAndBoostStagesNone()
    {
        Start();
        // The cast needs the table to be a List, so that rows can be appended.
        var all = (System.Collections.Generic.List<StageDTO>)GameService.Database.Stages;
        // Adds eleven stages, ids 101 to 111.
        all.AddRange(Enumerable.Range(101, 11).Select(id => new StageDTO { Id = id }));
        var drawn = Enumerable.Range(0, 300).Select(_ => new StageService().GetUnlockStageDTOByOrder(new StageOrderDTO { Type = 2 })).ToList();
        // The last id added, 111, must turn up in 300 draws.
        Assert.Contains(drawn, s => s.Id == 111);
        Assert.DoesNotContain(drawn, s => s.BoostType > 0);
    }

    [Fact]
    public void DailyCountersResetOnANewDateAndCountUpTheSameDay()
    {
        Start();
        var analytics = GRGameManager.Instance.AnalyticsService;
        analytics.SendPlayCountEvent();
        analytics.SendPlayCountEvent();
        // Two events on the same day count up to 2.
        Assert.Equal(2, UserService.Instance.GetUser<PlayerAnalyticsDTO>().InGamePlayCount);
        // Moving the update date two days back makes the next event fall on a new day, which
        // resets the count to 1.
        UserService.Instance.SavePersistent(user => user.GetOrAddData<PlayerAnalyticsDTO>().PlayCountUpdatedAt = DateTime.UtcNow.AddDays(-2));
        analytics.SendPlayCountEvent();
        Assert.Equal(1, UserService.Instance.GetUser<PlayerAnalyticsDTO>().InGamePlayCount);
        // The count of 2 reached before the reset shows in the logged user property.
        Assert.Contains("Firebase: user property play_count = 2", Output.ToString());
    }

    [Fact]
    public void RewardVideoPaysWhenReadyAndShowsOnceLoadedWhenNot()
    {
        Start();
        var ads = GRGameManager.Instance.AdService;
        string result = null;
        ads.ShowFullScreenAd(() => result = "reward", () => result = "failed");
        Engine.Step();
        // The first video is ready, so the reward runs after one frame.
        Assert.Equal("reward", result);
        // the next video is still loading: it shows once loaded, and the timeout fails nothing
        result = null;
        ads.ShowFullScreenAd(() => result = "reward", () => result = "failed");
        // While the video loads nothing runs at once; it pays after 0.1 s, and at 5.2 s the result
        // is still the reward, not the failure.
        Assert.Null(result);
        Engine.RunSeconds(0.1f);
        Assert.Equal("reward", result);
        Engine.RunSeconds(5.1f);
        Assert.Equal("reward", result);
        // a single callback runs once for the ad, not at its show, reward and close
        var calls = 0;
        // The overload with one callback must run it only once.
        ads.ShowFullScreenAd(() => calls++);
        Engine.RunSeconds(1);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void NoAdsAccountGetsTheRewardWithoutAnAd()
    {
        Start();
        // Granting the no-ads product makes the reward run at once with no ad shown.
        Purchasing.GrantForTest("runner.noads");
        var rewarded = false;
        GRGameManager.Instance.AdService.ShowRewardVideoAd(() => rewarded = true);
        Assert.True(rewarded);
        Assert.DoesNotContain("MAX: show rewarded", Output.ToString());
    }

    [Fact]
    public void MailerOpensAMailtoUrlAndRejectsABadAddress()
    {
        Start();
        var gdpr = GRGameManager.Instance.GDPRService;
        // The subject is URL-escaped: "[" becomes %5B and a space becomes %20.
        gdpr.OpenContactUsMailer();
        Assert.Contains("OpenURL mailto:support@runner-games.example?subject=%5BContact%5D%20version%201.0.0", Output.ToString());
        // OpenMailer is private, so reflection calls it with a value that is not an address.
        typeof(GDPRService).GetMethod("OpenMailer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(gdpr, new object[] { "not an address", "s", "b" });
        // Still one mailto line, so the bad address opened nothing and a FormatException was
        // logged instead.
        Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("OpenURL mailto:"));
        Assert.Contains("Exception: System.FormatException", Output.ToString());
    }

    [Fact]
    public void TrackingConsentIsNotDeterminedUntilThePopupAsks()
    {
        Start();
        var att = AttManager.I;
        Assert.Equal(AttStatus.NOT_DETERMINED, att.GetAttStatus());
        AttStatusDto shown = null;
        att.AttPopupAsObservable.Subscribe(dto => shown = dto);
        // shown is checked with no frame stepped after StartCoroutine.
        att.StartCoroutine(att.ShowAttPopup());
        Assert.True(shown.isAuthorizationTriggered);
        Assert.Equal(AttStatus.AUTHORIZED, att.GetAttStatus());
        shown = null;
        // Asking a second time publishes nothing.
        att.StartCoroutine(att.ShowAttPopup());
        Assert.Null(shown);
    }

    [Fact]
    public void SkinsAreOwnedOnceAndTheGachaPicksTheFirstUnownedRelease()
    {
        Start();
        var skins = GRGameManager.Instance.SkinService;
        var before = skins.GetPlayerSkinListCount();
        var gacha = skins.GetGachaSkin(SkinType.Normal);
        Assert.False(skins.IsPlayerUnlock(gacha.Id));
        skins.CreatePlayerSkin(gacha.Id);
        // Creating the same skin twice adds only one entry.
        skins.CreatePlayerSkin(gacha.Id);
        Assert.Equal(before + 1, skins.GetPlayerSkinListCount());
        Assert.NotEqual(gacha.Id, skins.GetGachaSkin(SkinType.Normal).Id);
        // An unknown id such as 999 gives a blank skin with Id 0.
        Assert.Equal(0, skins.GetSkinDTO(999).Id);
    }

    [Fact]
    public void PlayTimeCountsWholeSecondsIntoThePlayersData()
    {
        Start();
        var stages = GRGameManager.Instance.StageService;
        stages.NowStageDTO = GameService.Database.Stages.First(s => s.CustomerDesignId == 0);
        // The start time is set 2500 ms before now.
        typeof(StageService).GetField("_startTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(stages, GameService.Now.ToUnixTimeMilliseconds() - 2500);
        stages.SetPlayTime();
        // 2.5 s becomes 2 whole seconds.
        Assert.Equal(2, GameService.Player.Info.PlayTime);
    }
}
