/*
 * Maps the "VersionInfo" table, taking its columns from VersionInfoDTO's fields and converting
 * rows through the base Row2DTO as is.
 */
using System.Collections.Generic;


namespace Shared.Database.Version
{
    public class VersionInfoDAO : MasterDAO<VersionInfoDTO>
    {
        public override string TableName => "VersionInfo";

        // The columns are VersionInfoDTO's fields.
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override VersionInfoDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
