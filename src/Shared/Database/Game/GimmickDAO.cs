/*
 * Binds the "Gimmick" table to GimmickDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class GimmickDAO : MasterDAO<GimmickDTO>
    {
        public override string TableName => "Gimmick";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override GimmickDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
