using System.Collections.Generic;
using System.Linq;
namespace Shared.Database.Game;

/// <summary>
/// One master-data row per goal gimmick, keyed by Id.
/// </summary>
public class GoalGimmickDTO : MasterVO
{
    public int Id;
    public string Name;
    /// <summary>Comma-separated ids of the fields the goal may end.</summary>
    public string FieldIds;

    /// <summary>The id a goal content row names in its endGimmickId.</summary>
    public int endGimmickId => Id;
    public List<int> fieldId => string.IsNullOrEmpty(FieldIds) ? new List<int>() : FieldIds.Split(',').Select(int.Parse).ToList();
}
