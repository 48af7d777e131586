/*
 * Binds the "StageContent" table to StageContentDTO; SetAllColumn calls the base SetFieldColumns,
 * and Row2DTO returns the base conversion unchanged.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class StageContentDAO : MasterDAO<StageContentDTO>
    {
        public override string TableName => "StageContent";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override StageContentDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
