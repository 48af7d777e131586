/*
 * Binds the "NpcName" table to NpcNameDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class NpcNameDAO : MasterDAO<NpcNameDTO>
    {
        public override string TableName => "NpcName";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override NpcNameDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
