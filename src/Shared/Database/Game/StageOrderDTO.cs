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
    }
}
