/// <summary>
/// The beam skins of the TV effect.
/// </summary>
public enum TVSkinId
{
    Default,
}
