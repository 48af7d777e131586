using System;
using Shared.Database.Game;

/// <summary>
/// A short way to the game's owners: master data (the loader's GameMasterModel), the player's
/// data (GRGameManager's PlayerService) and the clock.
/// </summary>
public class GameService
{
    public static GameService Instance { get; } = new GameService();

    public static GameMasterModel Database => GR.TableUtil.Instance.GameMaster;
    public static PlayerService Player => GRGameManager.Instance.PlayerService;
    public static DateTimeOffset Now => DateTimeOffset.Now;
    public static CleanupMinigameService CleanupMinigameService { get; } = new CleanupMinigameService();
    public static SmithMinigameService SmithMinigameService { get; } = new SmithMinigameService();

    /// <summary>The master environment in use: the master server's address, or the shipped data.</summary>
    public string CurrentMasterEnv => string.IsNullOrEmpty(GRGameSettings.Instance.MasterUrl) ? "local" : GRGameSettings.Instance.MasterUrl;
    /// <summary>The master environment saved with the player's data.</summary>
    public string MasterEnv => Player.Info.MasterEnv;
}
