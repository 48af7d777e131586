/// <summary>
/// Names shared by the app's managers.
/// </summary>
public static class Common
{
    public static class SceneName
    {
        /// <summary>The base scene: the loading screen and the sign-in.</summary>
        public const string BASE_SCENE = "Base";
    }
}
