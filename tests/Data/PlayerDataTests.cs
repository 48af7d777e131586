using System;
using System.Linq;
using Shared.Database;
using Shared.Database.Player;
using Xunit;

public class PlayerDataTests : DataTest
{
    [Fact]
    public void FirstLaunchSeedsPlayerDataAndChangesSurviveARestart()
    {
        var player = new PlayerModel();
        player.Init();
        var info = player.PlayerInfo.Values.Single();
        Assert.Equal((1, 1f, true), (info.CurrentStageNum, info.BgmVolume, info.EnableSound));
        Assert.Equal(0, player.PlayerAnalytics.Values.Single().AppStartCount);
        Assert.Equal(1, player.PlayerSkin.Values.Single().SkinId);

        info.Coin = 120;
        info.PlayerName = "Ayu";
        info.EnableVibe = false;
        info.LastFullScreenAdWatchedAt = 1714521600000;
        player.PlayerInfo.Save(info);
        var analytics = player.PlayerAnalytics.Values.Single();
        analytics.AppStartCount = 2;
        analytics.StartUpCountUpdatedAt = new DateTime(2024, 5, 1);
        player.PlayerAnalytics.Save(analytics);
        player.PlayerSkin.Add(new PlayerSkinDTO { Id = player.PlayerSkin.CreateIndex(), SkinId = 3 });

        SQLiteHelper.Instance.Close();
        player = new PlayerModel();
        player.Init();
        player.CacheFromDB();

        info = player.PlayerInfo.Values.Single();
        Assert.Equal((120, "Ayu", false, 1714521600000), (info.Coin, info.PlayerName, info.EnableVibe, info.LastFullScreenAdWatchedAt));
        analytics = player.PlayerAnalytics.Values.Single();
        Assert.Equal((2, new DateTime(2024, 5, 1)), (analytics.AppStartCount, analytics.StartUpCountUpdatedAt));
        Assert.Equal(new[] { 1, 3 }, player.PlayerSkin.Values.Select(s => s.SkinId));
    }
}
