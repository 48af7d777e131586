/// <summary>
/// Tags of scene objects.
/// </summary>
public static class Tags
{
    public const string Canvas = "Canvas";
    public const string Player = "Player";
    public const string Stage = "Stage";
    public const string Background = "Background";
    public const string StageCameras = "StageCameras";
}
