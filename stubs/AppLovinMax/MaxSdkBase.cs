// Stand-in for AppLovin MAX's MaxSdkBase: the ad info, reward and error types and the ad positions.
public abstract class MaxSdkBase
{
    public enum BannerPosition { BottomCenter, Centered }

    public enum AdViewPosition { BottomCenter, Centered }

    public class AdInfo
    {
        internal AdInfo() { }
    }

    public struct Reward
    {
    }

    public class ErrorInfo
    {
        internal ErrorInfo() { }
    }
}
