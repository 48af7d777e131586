namespace BridgeOnly
{
    /// <summary>
    /// The bridge's planks: how near a whole unit of the way a plank is laid, the length a plank
    /// covers and how many planks the bridge has.
    /// </summary>
    public class BridgeOnlyConfig
    {
        public float ConsumeDistanceParam { get; set; } = 0.1f;
        public float ConsumeDistance { get; set; } = 2f;
        public int ConsumeCount { get; set; } = 8;

        /// <summary>The config the field hands out for its bridge.</summary>
        public BridgeOnlyConfig GetSinglonFromArg() => this;
    }
}
