using System;
using Shared.Database;
using Shared.Database.Player;

/// <summary>
/// A short way to the player's save data (PlayerService's PlayerModel): read a row, or change
/// rows and save them.
/// </summary>
public class UserService
{
    public static UserService Instance { get; } = new UserService();

    public T GetUser<T>() where T : PlayerBaseDTO, new()
    {
        return GameService.Player.Model.GetOrAddData<T>();
    }

    public void SavePersistent(Action<PlayerModel> change)
    {
        var model = GameService.Player.Model;
        change(model);
        model.SaveAll();
    }
}
