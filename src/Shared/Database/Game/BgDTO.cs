namespace Shared.Database.Game;

/// <summary>
/// One master-data row per background, keyed by Id.
/// </summary>
public class BgDTO : MasterVO
{
    public int Id;
    public string Name;
    /// <summary>The stage this background belongs to.</summary>
    public int stageId;

    public string bgName => Name;
}
