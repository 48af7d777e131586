/*
 * Binds the "Field" table to FieldDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class FieldDAO : MasterDAO<FieldDTO>
    {
        public override string TableName => "Field";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override FieldDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
