using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Data access object for the background master table, yielding one BgDTO per row.
    /// </summary>
    public class BgDAO : MasterDAO<BgDTO>
    {
        public override string TableName => null;

        protected override void SetAllColumn()
        {
        }

        protected override BgDTO Row2DTO(DataRow row)
        {
            return null;
        }
    }
}
