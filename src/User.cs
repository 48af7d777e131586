using System.Collections.Generic;
using Shared.Database.Game;
using UnityEngine;

/// <summary>
/// The player as the skin screen and the settings see it: a thin way into the player's data.
/// </summary>
public class User
{
    public static User Current { get; } = new User();

    public int Coin => GameService.Player.Info.Coin;

    /// <summary>The listed skins of the type, from the Skin master rows.</summary>
    public List<SkinDTO> GetSkinList(SkinData.SkinType type)
    {
        return GRGameManager.Instance.SkinService.GetSkinTypeList((SkinType)type);
    }

    /// <summary>The racer wears this skin from the next race on.</summary>
    public static void SaveCurrentUsingNormalSkin(int assetId, string assetBundleName, string skinType)
    {
        GameService.Player.Info.PlayerSkinId = assetId;
        GameService.Player.Save();
    }

    public static void SaveCurrentUsingSpecialSkin(int assetId, string assetBundleName, string skinType)
    {
        GameService.Player.Info.PlayerSkinId = assetId;
        GameService.Player.Save();
    }

    /// <summary>Deletes the player's data: its tables in the local database and every switch kept by key.</summary>
    public static void DeleteData()
    {
        var model = GameService.Player.Model;
        Shared.Database.SQLiteHelper.Instance.DropTable(model.PlayerInfo.TableName);
        Shared.Database.SQLiteHelper.Instance.DropTable(model.PlayerAnalytics.TableName);
        Shared.Database.SQLiteHelper.Instance.DropTable(model.PlayerSkin.TableName);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
