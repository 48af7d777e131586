namespace Shared.Database.Game
{
    /// <summary>
    /// One content entry of a stage, linking field, gimmick and after-gimmick ids.
    /// </summary>
    public class StageContentDTO : MasterVO
    {
        public int Id;
        public int StageId;
        public int FieldId;
        public int GimmickId;
        public int AfterGimmickId;
        /// <summary>
        /// The IsShow fields are int flags, not bools, matching the other master records.
        /// </summary>
        public int IsShowAdsFlag;
        public int IsShowSpeedup;
        public int IsShowShortcut;
        public int IsShowNeedle;
    }
}
