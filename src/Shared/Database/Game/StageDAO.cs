/*
 * Binds the "Stage" table to StageDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class StageDAO : MasterDAO<StageDTO>
    {
        public override string TableName => "Stage";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override StageDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
