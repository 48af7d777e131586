using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Data access object for the gimmick master table, yielding one GimmickDTO per row.
    /// </summary>
    public class GimmickDAO : MasterDAO<GimmickDTO>
    {
        public override string TableName => null;

        protected override void SetAllColumn()
        {
        }

        protected override GimmickDTO Row2DTO(DataRow row)
        {
            return null;
        }
    }
}
