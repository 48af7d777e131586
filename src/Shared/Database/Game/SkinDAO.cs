/*
 * Binds the "Skin" table to SkinDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class SkinDAO : MasterDAO<SkinDTO>
    {
        public override string TableName => "Skin";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override SkinDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
