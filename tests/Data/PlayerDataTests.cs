/*
 * Checks player data in the test's own database. Init on an empty database seeds one info row, one
 * analytics row and one owned skin. Saved and added rows come back through a new model after
 * Close. New skin ids keep clear of the rows left after a delete. SQLiteHelper reports failed
 * statements without leaving rows behind.
 */
using System;
using System.Collections.Generic;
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
        // A value past the int range checks that long columns round-trip whole.
        info.LastFullScreenAdWatchedAt = 1714521600000;
        player.PlayerInfo.Save(info);
        var analytics = player.PlayerAnalytics.Values.Single();
        analytics.AppStartCount = 2;
        analytics.StartUpCountUpdatedAt = new DateTime(2024, 5, 1);
        player.PlayerAnalytics.Save(analytics);
        player.PlayerSkin.Add(new PlayerSkinDTO { Id = player.PlayerSkin.CreateIndex(), SkinId = 3 });

        Assert.Equal("", Close()); // the inserts and commits left no statement open
        player = new PlayerModel();
        player.Init();
        // The second Init finds data already present and seeds nothing more, as the single rows
        // read back below show.
        player.CacheFromDB();

        info = player.PlayerInfo.Values.Single();
        Assert.Equal((120, "Ayu", false, 1714521600000), (info.Coin, info.PlayerName, info.EnableVibe, info.LastFullScreenAdWatchedAt));
        analytics = player.PlayerAnalytics.Values.Single();
        Assert.Equal((2, new DateTime(2024, 5, 1)), (analytics.AppStartCount, analytics.StartUpCountUpdatedAt));
        Assert.Equal(new[] { 1, 3 }, player.PlayerSkin.Values.Select(s => s.SkinId));
    }

    [Fact]
    public void ANewSkinAfterADeleteTakesAFreshId()
    {
        var player = new PlayerModel();
        player.Init();
        player.PlayerSkin.Add(new PlayerSkinDTO { Id = player.PlayerSkin.CreateIndex(), SkinId = 2 });
        player.PlayerSkin.Add(new PlayerSkinDTO { Id = player.PlayerSkin.CreateIndex(), SkinId = 3 });
        // The raw delete leaves ids 1 and 3. An id taken from the row count would be 3 and collide
        // with a row, so the expected SkinIds 1, 3 and 4 need an unused id.
        SQLiteHelper.Instance.ExecuteQuery("DELETE FROM player_skin WHERE Id = 2;");

        player.PlayerSkin.Add(new PlayerSkinDTO { Id = player.PlayerSkin.CreateIndex(), SkinId = 4 });

        Assert.Equal(new[] { 1, 3, 4 }, player.PlayerSkin.Values.Select(s => s.SkinId));
    }

    [Fact]
    public void AFailedCreateOrInsertIsReportedAndLeavesNoRows()
    {
        var names = new List<string> { "Id", "SkinId" };
        // Two columns both named Id make the CREATE fail.
        Assert.NotEqual(SQLiteHelper.Define.SQLITE_OK, SQLiteHelper.Instance.CreateTable("twice", new List<string> { "INTEGER", "TEXT" }, new List<string> { "Id", "Id" }));
        SQLiteHelper.Instance.CreateTable("skins", new List<string> { "INTEGER PRIMARY KEY NOT NULL", "INTEGER" }, names);

        var rows = new List<List<object>> { new() { 1, 1 }, new() { "two", 2 } };
        Assert.NotEqual(SQLiteHelper.Define.SQLITE_OK, SQLiteHelper.Instance.InsertData("skins", QueryBuilder.GetInsertAttriList(names), names, rows));
        // The text "two" cannot go into an INTEGER PRIMARY KEY. The empty table shows that the
        // valid first row was undone along with it.
        Assert.Empty(SQLiteHelper.Instance.GetAllData("skins").Rows);
        Assert.Equal("", Close());
    }
}
