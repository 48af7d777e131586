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
        public float DepthDistance;
        public float WidthDistance;
        /// <summary>0 on a field row; on the goal row, the goal gimmick's id.</summary>
        public int endGimmickId;
        /// <summary>Way point whose path carries this row's item or trap.</summary>
        public int targetWayPoint;


        // The row as the stage builder and Field read it.
        public int stageContentId => Id;
        public int fieldId => FieldId;
        public bool shortcut => IsShowShortcut != 0;
        public bool ExistSpeedUpItem => IsShowSpeedup != 0;
        public bool ExistShortCutItem => IsShowShortcut != 0;
        public bool ExistNeedleTrap => IsShowNeedle != 0;
        /// <summary>The shortcut portals made for this row, if any.</summary>
        public ShortCutGimmick EntryShortCutGimmick { get; set; }
        public ShortCutGimmick ExitShortCutGimmick { get; set; }
    }
}
