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
    /// <summary>Listing order; 0 or below keeps the skin out of the lists.</summary>
    public int AppealOrder;
    public bool IsVersionUnlock;
    /// <summary>0 for a skin that is not limited.</summary>
    public int LimitedType;
    /// <summary>Model under Resources/Skins/SceneModels.</summary>
    public string ModelName;
    /// <summary>The skin's kind as the skin screen lists it.</summary>
    public global::SkinData.SkinType Type => (global::SkinData.SkinType)SkinType;
    /// <summary>The id the player's chosen skin is saved by.</summary>
    public int AssetId => Id;
}
