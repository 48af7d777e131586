namespace Shared.Database.Game
{
    /// <summary>
    /// One slot in the stage sequence, with coin, skin, item and ad settings tied to StageId.
    /// </summary>
    public class StageOrderDTO : MasterVO
    {
        public int Id;
        public int StageId;
        public int Coin;
        public int NormalSkinParameter;
        public int ItemParameter;
        public int IsShowAds;
        public int IsShowStartAds;
        public int IsShowStartAdsOnHome;
        /// <summary>
        /// Float rather than int, so the interval between automatic ads may be fractional.
        /// </summary>
        public float AutoAdInterval;
        public int IsNpcEnterGoal;
        /// <summary>1 plays StageId, 2 draws a random unlocked stage.</summary>
        public int Type;
        /// <summary>The player's stage number this slot is played at.</summary>
        public int OrderNum;
        public RewardType RewardType;
        /// <summary>Number of fields to cross, shown as progress.</summary>
        public int FieldCount;
    }
}
