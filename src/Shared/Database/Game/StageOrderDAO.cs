using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Data access object for the stage order master table, yielding StageOrderDTO rows.
    /// </summary>
    public class StageOrderDAO : MasterDAO<StageOrderDTO>
    {
        public override string TableName => null;

        protected override void SetAllColumn()
        {
        }

        protected override StageOrderDTO Row2DTO(DataRow row)
        {
            return null;
        }
    }
}
