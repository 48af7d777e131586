using System.Collections.Generic;
using Shared.Database;

namespace Shared.Database.Version
{
    public class ReleasedMasterDAO : MasterDAO<ReleasedMasterDTO>
    {
        public override string TableName => "ReleasedMaster";

        protected override void SetAllColumn()
        {
            allColumn = new Dictionary<string, string>(){
                {"Id", "INTEGER"},
                {"Table", "CHAR(50)"},
                {"Released", "INTEGER"},
                {"Updated", "INTEGER"},
                {"Flags", "INTEGER"}
            };

            // Id has no entry, so any lookup of Id here by key would fail.
            defaultValues = new Dictionary<string, string>()
            {
                {"Table", "NULL"}, 
                {"Released", "NULL"}, 
                {"Updated", "NULL"}, 
                {"Flags", "NULL"}
            };
        }

        protected override ReleasedMasterDTO Row2DTO(DataRow row)
        {
            return new ReleasedMasterDTO
            {
                id = (int) row.Get("Id", 0),
                table = (string) row.Get("Table", ""),
                released = (int) row.Get("Released", 0),
                updated = (int) row.Get("Updated", 0),
                flags = (int) row.Get("Flags", 0)
            };
        }
    }
}
