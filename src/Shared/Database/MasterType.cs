namespace Shared.Database
{
    /// <summary>
    /// Which master data a model downloads. Version comes first, so a model that names no type
    /// (default) asks for the version master.
    /// </summary>
    public enum MasterType
    {
        Version,
        Game,
    }
}
