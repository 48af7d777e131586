namespace Shared.Database.Game;

/// <summary>
/// One purchasable skin; SortOrder and ReleaseOrder are separate orderings.
/// </summary>
public class SkinDTO : MasterVO
{
    public int Id;
    public string Name;
    public int SkinType;
    public int SortOrder;
    public int ReleaseOrder;
    public int Coin;
}
