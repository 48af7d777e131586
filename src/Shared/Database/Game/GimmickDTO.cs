using System.Collections.Generic;
using System.Linq;
namespace Shared.Database.Game
{
    /// <summary>
    /// Gimmick record, pairing an Id with the Name it is referred to by.
    /// </summary>
    public class GimmickDTO : MasterVO
    {
        public const string CATEGORY_GIMMICK = "Gimmick";
        public const string CATEGORY_ITEM = "Item";
        public const string CATEGORY_TRAPGIMMICK = "TrapGimmick";

        public int Id;
        public string Name;
        /// <summary>One of the CATEGORY constants.</summary>
        public string parentCategory;
        /// <summary>Kind of object placed: CATEGORY_ITEM or CATEGORY_TRAPGIMMICK.</summary>
        public string objectParentCategory;
        /// <summary>Text id ending in three digits, e.g. "g012".</summary>
        public string gimmicktId;

        /// <summary>Comma-separated ids of the fields the gimmick may be placed on.</summary>
        public string FieldIds;

        public List<int> fieldId => string.IsNullOrEmpty(FieldIds) ? new List<int>() : FieldIds.Split(',').Select(int.Parse).ToList();
    }
}
