namespace CarSlope
{
    /// <summary>The car slope ride's values: how far it runs and how many blocks each size of car takes.</summary>
    public class CarSlopeConfig
    {
        public float MakeDistance = 20f;
        public int ClearCountS = 1;
        public int ClearCountM = 2;
        public int ClearCountL = 3;
        public float ClearDurationS = 0.5f;
        public float ClearDurationM = 0.5f;
        public float ClearDurationL = 0.5f;
        public float AftorSlopeDuration = 4f;
        public float AftorJumpDuration = 1f;
        public int DesiredFrameDelay = 30;
    }
}
