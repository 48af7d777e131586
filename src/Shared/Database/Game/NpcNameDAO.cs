using System.Data;

namespace Shared.Database.Game
{
    /// <summary>
    /// Data access object for the character name master table, yielding NpcNameDTO rows.
    /// </summary>
    public class NpcNameDAO : MasterDAO<NpcNameDTO>
    {
        public override string TableName => null;

        protected override void SetAllColumn()
        {
        }

        protected override NpcNameDTO Row2DTO(DataRow row)
        {
            return null;
        }
    }
}
