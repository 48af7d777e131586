/*
 * Binds five master tables to their row types. Each DAO gives its table name, sets up its columns
 * only through the inherited SetFieldColumns, and hands row conversion back to the base MasterDAO,
 * so the DTO fields and the base class decide the mapping.
 */
using System.Data;
using Cysharp.Threading.Tasks;

namespace Shared.Database.Game
{
    /// <summary>
    /// 言葉DAO
    /// </summary>
    public class WordDAO : MasterDAO<WordDTO>
    {
        /// <summary>
        /// The table name is the only difference between these DAOs, so a wrong string here points
        /// the DAO at another table.
        /// </summary>
        public override string TableName => "Word";
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        /// <summary>
        /// The override adds nothing to the base conversion.
        /// </summary>
        protected override WordDTO Row2DTO(DataRow row) => base.Row2DTO(row);
    }

    /// <summary>
    /// パラメーターDAO
    /// </summary>
    public class ParameterDAO : MasterDAO<ParameterDTO>
    {
        public override string TableName => "Parameter";
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override ParameterDTO Row2DTO(DataRow row) => base.Row2DTO(row);
    }

    public class AbTestDAO : MasterDAO<AbTestDTO>
    {
        /// <summary>
        /// The name is written without a separator, in the same style as the other master tables
        /// here.
        /// </summary>
        public override string TableName => "AbTest";
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override AbTestDTO Row2DTO(DataRow row) => base.Row2DTO(row);
    }

    /// <summary>
    /// SDKIdsDAO
    /// </summary>
    public class SdkIdsDAO : MasterDAO<SdkIdsDTO>
    {
        /// <summary>テーブル名</summary>
        public override string TableName => "SdkIds";

        /// <summary>
        /// Columns come only from SetFieldColumns, with nothing specific to this table.
        /// </summary>
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        protected override SdkIdsDTO Row2DTO(DataRow row) => base.Row2DTO(row);
    }

    public class TenjinEventDAO : MasterDAO<TenjinEventDTO>
    {
        public override string TableName => "TenjinEvent";
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        /// <summary>
        /// The base conversion is used unchanged.
        /// </summary>
        protected override TenjinEventDTO Row2DTO(DataRow row) => base.Row2DTO(row);
    }
}
