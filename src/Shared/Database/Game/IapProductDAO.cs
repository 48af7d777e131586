/*
 * Binds the "IapProduct" table to IapProductDTO; column setup and row conversion both go straight
 * to the MasterDAO base.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class IapProductDAO : MasterDAO<IapProductDTO>
    {
        public override string TableName => "IapProduct";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override IapProductDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
