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
    }
}
