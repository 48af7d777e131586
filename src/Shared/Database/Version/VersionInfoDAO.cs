using System.Collections.Generic;


namespace Shared.Database.Version
{
    public class VersionInfoDAO : MasterDAO<VersionInfoDTO>
    {
        public override string TableName => "VersionInfo";

        protected override void SetAllColumn()
        {
            allColumn = new Dictionary<string, string>(){
                {"Id", "INTEGER"},
                {"Version", "CHAR(50)"},
                {"Hash", "CHAR(70)"}
            };

            defaultValues = new Dictionary<string, string>()
            {
                {"Id", "NULL"},
                {"Version", "NULL"},
                {"Hash", "NULL"}
            };
        }

        /// <summary>
        /// Missing columns fall back to "", but a SQL NULL value is stored as null and passes
        /// through the cast as null.
        /// </summary>
        protected override VersionInfoDTO Row2DTO(DataRow row)
        {
            return new VersionInfoDTO
            {
                version = (string) row.Get("Version", ""),
                hash = (string) row.Get("Hash", ""),
            };
        }
    }
}
