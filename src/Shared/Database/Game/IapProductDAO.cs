using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Data access object for the in-app product master table, yielding IapProductDTO rows.
    /// </summary>
    public class IapProductDAO : MasterDAO<IapProductDTO>
    {
        public override string TableName => null;

        protected override void SetAllColumn()
        {
        }

        protected override IapProductDTO Row2DTO(DataRow row)
        {
            return null;
        }
    }
}
