using UnityEngine;

/// <summary>
/// The bounds racers are kept in: those of the racing racer's own field (set by its presenter for
/// its frame), else the stage's current field.
/// </summary>
public static class StageBoundary
{
    /// <summary>The field of the racer whose frame is running; null outside a racer's frame.</summary>
    public static Field RacerField { get; set; }
    static Field Field => RacerField != null ? RacerField : StageManager.Instance.CurrentField;

    public static float minX => Field.MinX;
    public static float maxX => Field.MaxX;
    public static float minZ => Field.MinZ;
    public static float maxZ => Field.MaxZ;

    public static bool IsWithinRange(Vector3 position)
    {
        return position.x >= minX && position.x <= maxX && position.z >= minZ && position.z <= maxZ;
    }
}
