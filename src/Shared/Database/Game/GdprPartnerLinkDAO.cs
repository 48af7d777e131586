/*
 * Binds the "GdprPartnerLink" table to GdprPartnerLinkDTO; SetAllColumn calls the base
 * SetFieldColumns, and Row2DTO returns the base conversion unchanged.
 */
using System.Data;

namespace Shared.Database.Game
{
    public class GdprPartnerLinkDAO : MasterDAO<GdprPartnerLinkDTO>
    {
        public override string TableName => "GdprPartnerLink";

        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override GdprPartnerLinkDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
