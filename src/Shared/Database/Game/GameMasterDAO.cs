using Shared.Common;
using Shared.Common.Exceptions;
using System.Data;
using Cysharp.Threading.Tasks;
using Constants;

namespace Shared.Database.Game
{
    /// <summary>
    /// 言葉DAO
    /// </summary>
    public class WordDAO : MasterDAO<WordDTO>
    {
        /// <summary>
        /// TableName is public, so code outside the DAO can read which table it reads from.
        /// </summary>
        public override string TableName => null;
        protected override void SetAllColumn()
        {
        }

        /// <summary>
        /// This converts one DataRow into a WordDTO for the master cache.
        /// </summary>
        protected override WordDTO Row2DTO(DataRow row) => null;
    }

    /// <summary>
    /// パラメーターDAO
    /// </summary>
    public class ParameterDAO : MasterDAO<ParameterDTO>
    {
        public override string TableName => null;
        protected override void SetAllColumn()
        {
        }

        protected override ParameterDTO Row2DTO(DataRow row) => null;
    }

    /// <summary>
    /// This is the A/B test master table accessor. It follows the same MasterDAO pattern as the
    /// word and parameter tables.
    /// </summary>
    public class AbTestDAO : MasterDAO<AbTestDTO>
    {
        public override string TableName => null;
        protected override void SetAllColumn()
        {
        }

        protected override AbTestDTO Row2DTO(DataRow row) => null;
    }

    /// <summary>
    /// SDKIdsDAO
    /// </summary>
    public class SdkIdsDAO : MasterDAO<SdkIdsDTO>
    {
        /// <summary>テーブル名</summary>
        public override string TableName => null;

        /// <summary>
        /// This fills the column list the base class uses when reading SDK id rows.
        /// </summary>
        protected override void SetAllColumn()
        {
        }

        protected override SdkIdsDTO Row2DTO(DataRow row) => null;
    }

    /// <summary>
    /// This is the attribution event master table accessor. Rows come through Row2DTO like the
    /// other masters.
    /// </summary>
    public class TenjinEventDAO : MasterDAO<TenjinEventDTO>
    {
        public override string TableName => null;
        protected override void SetAllColumn()
        {
        }

        protected override TenjinEventDTO Row2DTO(DataRow row) => null;
    }
}
