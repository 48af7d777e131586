using System;
using System.Collections.Generic;
using Shared.Database.Game;

/// <summary>
/// One entry of the skin table: its id and skins, and the kinds the skin screen lists.
/// </summary>
public class SkinData
{
    public List<SkinDTO> SkinList;
    public Action<SkinDTO> OnClick;
    public int Id;

    /// <summary>The same kinds, in the same order, as the Skin rows' SkinType.</summary>
    public enum SkinType
    {
        None,
        Normal,
        Item,
        Special,
    }
}
