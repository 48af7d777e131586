/*
 * Binds the "AfterGimmick" table to AfterGimmickDTO; SetAllColumn calls the base SetFieldColumns,
 * and Row2DTO returns the base conversion unchanged.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class AfterGimmickDAO : MasterDAO<AfterGimmickDTO>
    {
        public override string TableName => "AfterGimmick";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override AfterGimmickDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
