/*
 * Loads game master data into the test's own database and reads it back. Load runs
 * GameMasterModel.Download as a coroutine on the frame loop. It takes the shipped data when the
 * url is null, and otherwise a zipped copy from a local HTTP server. Read builds a second model
 * that fills itself by CacheFromDB, so each check sees only what reached the database. The tests
 * cover row counts and values, reloading over an older table, a failed fetch and record reordering
 * from JSON.
 */
using System;
using System.Linq;
using Shared.Database;
using Shared.Database.Game;
using Shared.Database.Version;
using Xunit;

public class MasterDataTests : DataTest
{
    /// <summary>
    /// Init comes before CacheFromDB. A new model is built here so that nothing cached by a
    /// download can answer in place of the database.
    /// </summary>
    static GameMasterModel Read()
    {
        var master = new GameMasterModel();
        master.Init();
        master.CacheFromDB();
        return master;
    }

    static void Load(string url = null, Action onFailed = null)
    {
        var master = new GameMasterModel();
        master.Init();
        Play(master.Download(url, onFailed));
    }

    [Fact]
    public void ShippedMasterDataLoadsIntoAnEmptyDatabaseAndReadsBack()
    {
        Load();
        var version = new VersionMasterModel();
        version.Init();
        Play(version.Download(null));

        var master = Read();
        Assert.Equal(new[] { 1, 2, 3, 4 }, master.Stage.Values.Select(s => s.Id));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, master.StageOrder.Values.Select(o => o.OrderNum));
        Assert.Equal(16, master.StageContent.Values.Count);
        // Each stage has exactly one content row with an end gimmick.
        Assert.All(master.Stage.Values, s => Assert.Single(master.StageContent.Values, c => c.StageId == s.Id && c.endGimmickId > 0));
        Assert.Equal(new[] { 4, 3, 3 }, new[] { SkinType.Normal, SkinType.Item, SkinType.Special }.Select(t => master.Skin.Values.Count(s => s.SkinType == (int)t)));
        var stage = master.Stage.Values[2];
        Assert.Equal((1, "3,4", true, "GoalNormal"), (stage.BoostType, stage.NpcIdList, stage.greenSea, stage.endGimmickPrefabParent));
        Assert.Equal((45.5f, RewardType.GachaSkin), (master.StageOrder.Values[2].AutoAdInterval, master.StageOrder.Values[2].RewardType));
        Assert.Equal(1.5f, master.Parameter.Values.Single(p => p.Keyword == "ItemSpeedUpRate").Number);
        Assert.True(master.Skin.Values[0].IsVersionUnlock);
        Assert.Equal(6f, master.Npc.Values[2].MoveSpeed);
        Assert.All(new[] { master.Word.Values.Count, master.AbTest.Values.Count, master.SdkIds.Values.Count, master.TenjinEvent.Values.Count, master.Push.Values.Count,
            master.IapProduct.Values.Count, master.Field.Values.Count, master.Gimmick.Values.Count, master.AfterGimmick.Values.Count, master.GoalGimmick.Values.Count,
            master.NpcName.Values.Count, master.Bg.Values.Count, master.BoxCoin.Values.Count, master.GdprPartnerLink.Values.Count }, count => Assert.True(count > 0));

        version = new VersionMasterModel();
        version.Init();
        version.CacheFromDB();
        Assert.Equal("1.0.0", version.VersionInfo.Values.Single().MinVersionIos);
        Assert.Equal(1, version.ReleasedMaster.Values.Single().IosMasterVersion);
    }

    [Fact]
    public void LoadingAgainReplacesRowsAndAddsTheMissingColumns()
    {
        // This is an older Skin table that lacks some later columns and holds a row with Id 1
        // named Old. Two loads must then give all ten skins, with row 1 replaced and AppealOrder
        // present.
        SQLiteHelper.Instance.ExecuteQuery("CREATE TABLE Skin(Id INTEGER PRIMARY KEY NOT NULL, Name TEXT, ModelName TEXT);");
        SQLiteHelper.Instance.ExecuteQuery("INSERT INTO Skin(Id, Name) VALUES (1, 'Old');");

        Load();
        Load();

        var skins = Read().Skin.Values;
        Assert.Equal(10, skins.Count);
        Assert.Equal(("Runner", 1, "SkinRunner"), (skins[0].Name, skins[0].AppealOrder, skins[0].ModelName));
    }

    [Fact]
    public void MasterDataIsFetchedZippedFromAUrl()
    {
        var paths = new System.Collections.Generic.List<string>();
        using var listener = ServeMaster(paths, out _);
        Load(listener.Prefixes.Single() + "master");

        // Only the Game model is fetched, at the url followed by /Game.
        Assert.Equal(new[] { "/master/Game" }, paths);
        Assert.Equal("SERVED", Read().Word.Values[0].Text);
    }

    [Fact]
    public void AFailedDownloadCallsItsFailureCallback()
    {
        var failed = false;
        // FreePort stops its probe before returning, so nothing listens on this port and the
        // download fails.
        Load($"http://127.0.0.1:{FreePort()}/master", () => failed = true);

        Assert.True(failed);
    }

    [Fact]
    public void CacheFromJsonReordersEachRecordThroughTheIndexDictionary()
    {
        var words = new WordDAO();
        // IndexDictionary maps each header column to its place in the record. Id takes position 1
        // (7), Keyword takes position 2 (greeting) and Text takes position 0 (hello).
        words.CacheFromJson(Shared.JsonNode.Parse("{\"Header\": {\"Name\": [\"Id\", \"Keyword\", \"Text\"], \"Attr\": [], \"DefaultValues\": []}, " +
            "\"Records\": [[\"hello\", 7, \"greeting\"]], \"IndexDictionary\": {\"0\": 1, \"1\": 2, \"2\": 0}}"));

        var word = words.Values.Single();
        Assert.Equal((7, "greeting", "hello"), (word.Id, word.Keyword, word.Text));
    }
}
