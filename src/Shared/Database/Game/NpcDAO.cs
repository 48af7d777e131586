using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Binds the "Npc" table to NpcDTO; column setup and row conversion both go straight to the
    /// MasterDAO base.
    /// </summary>
    public class NpcDAO : MasterDAO<NpcDTO>
    {
        public override string TableName => "Npc";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override NpcDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
