using System.Collections.Generic;

/// <summary>
/// One table's entries by id.
/// </summary>
public class AssetTable
{
    public Dictionary<int, object> Data { get; }

    public AssetTable(Dictionary<int, object> data)
    {
        Data = data;
    }
}
