using Shared.Database.Player;

/// <summary>
/// The loading flow's view of the player's save data (PlayerService's player info).
/// SuccessPrivacy says the terms popup has been answered in this run.
/// </summary>
public class GameData
{
    public static GameData Instance => GRGameManager.Instance.PlayerService.GameData;

    private readonly PlayerService _player;

    public GameData(PlayerService player)
    {
        _player = player;
        SuccessPrivacy = player.Info.IsAgreeServiceTerms;
    }

    public bool SuccessPrivacy { get; set; }

    public bool IsAgreePrivacy
    {
        get => _player.Info.IsAgreeServiceTerms;
        set => _player.Info.IsAgreeServiceTerms = value;
    }

    public bool IsCheckedNotification
    {
        get => _player.Info.IsPushOnAppealed;
        set => _player.Info.IsPushOnAppealed = value;
    }

    public void Save()
    {
        _player.Save();
    }
}
