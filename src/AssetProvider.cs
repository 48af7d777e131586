using System.Linq;

/// <summary>
/// Tables built from master data.
/// </summary>
public class AssetProvider
{
    public static AssetProvider Data { get; } = new AssetProvider();

    /// <summary>The skin table: one entry a Skin master row, by its id.</summary>
    public AssetTable GetTable<T>() where T : SkinData
    {
        return new AssetTable(GameService.Database.Skins.ToDictionary(s => s.Id,
            s => (object)new SkinData { Id = s.Id, SkinList = new System.Collections.Generic.List<Shared.Database.Game.SkinDTO> { s } }));
    }
}
