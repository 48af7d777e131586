using System.Collections.Generic;
using Shared.Database.Player;

/// <summary>
/// Holds the player's save data (PlayerModel), made and read from the local database on start.
/// </summary>
public class PlayerService
{
    public PlayerModel Model { get; } = new PlayerModel();
    public GameData GameData { get; }

    public PlayerService()
    {
        Model.Init();
        Model.CacheFromDB();
        GameData = new GameData(this);
    }

    public PlayerInfoDTO Info => Model.PlayerInfo.Values[0];
    public IReadOnlyList<PlayerSkinDTO> PlayerSkins => Model.PlayerSkin.Values;

    public void Save()
    {
        Model.PlayerInfo.Save(Info);
    }

    public void SetNewPlayerSkin(int skinId)
    {
        Model.PlayerSkin.Add(new PlayerSkinDTO { Id = Model.PlayerSkin.CreateIndex(), SkinId = skinId });
    }

    public void AddCoin(int coin)
    {
        Info.Coin += coin;
        Save();
    }

    public void AddPlayTime(int seconds)
    {
        Info.PlayTime += seconds;
        Save();
    }

    /// <summary>A no-ads account has bought the no-ads product; the store answers for it.</summary>
    public bool IsNoAdsAccount()
    {
        return Purchasing.HasReceipt(GameService.Database.IapProduct.Values[0].ProductId);
    }
}
