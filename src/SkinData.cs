using System;
using System.Collections.Generic;
using Shared.Database.Game;

/// <summary>
/// Internal, so it is visible only inside its own assembly.
/// </summary>
internal class SkinData
{
    public List<SkinDTO> SkinList;
    public Action<SkinDTO> OnClick;
}
