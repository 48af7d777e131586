/*
 * Maps the "ReleasedMaster" table, taking its columns from ReleasedMasterDTO's fields and
 * converting rows through the base Row2DTO unchanged.
 */
using System.Collections.Generic;
using Shared.Database;

namespace Shared.Database.Version
{
    public class ReleasedMasterDAO : MasterDAO<ReleasedMasterDTO>
    {
        public override string TableName => "ReleasedMaster";

        // The columns are ReleasedMasterDTO's fields.
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override ReleasedMasterDTO Row2DTO(DataRow row)
        {
            return base.Row2DTO(row);
        }
    }
}
