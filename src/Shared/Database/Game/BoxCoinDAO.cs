/*
 * Binds the "BoxCoin" table to BoxCoinDTO; column setup and row conversion both go straight to the
 * MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class BoxCoinDAO : MasterDAO<BoxCoinDTO>
    {
        public override string TableName => "BoxCoin";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override BoxCoinDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
