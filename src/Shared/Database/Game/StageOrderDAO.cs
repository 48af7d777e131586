/*
 * Binds the "StageOrder" table to StageOrderDTO; column setup and row conversion both go straight
 * to the MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class StageOrderDAO : MasterDAO<StageOrderDTO>
    {
        public override string TableName => "StageOrder";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override StageOrderDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
