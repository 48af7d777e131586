namespace Shared.Database.Game;

/// <summary>
/// One master-data row per goal gimmick, keyed by Id.
/// </summary>
public class GoalGimmickDTO : MasterVO
{
    public int Id;
    public string Name;
}
