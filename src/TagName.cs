/// <summary>
/// Tags the ride states compare colliders with.
/// </summary>
public static class TagName
{
    public const string DRILL_OBSTACLE = "DrillObstacle";
}
