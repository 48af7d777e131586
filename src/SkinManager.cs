using Shared.Database.Game;

/// <summary>
/// The skin the player has chosen, from player data.
/// </summary>
public class SkinManager
{
    public static SkinManager Instance { get; } = new SkinManager();

    public SkinDTO SelectedSkin => GRGameManager.Instance.SkinService.GetSkinDTO(GameService.Player.Info.PlayerSkinId);
}
