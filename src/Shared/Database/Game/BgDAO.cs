/*
 * Binds the "Bg" table to BgDTO; column setup and row conversion both go straight to the MasterDAO
 * base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class BgDAO : MasterDAO<BgDTO>
    {
        public override string TableName => "Bg";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override BgDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
