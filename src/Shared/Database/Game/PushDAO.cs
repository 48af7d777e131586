/*
 * Binds the "Push" table to PushDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class PushDAO : MasterDAO<PushDTO>
    {
        public override string TableName => "Push";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override PushDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
