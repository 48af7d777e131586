/// <summary>
/// A racer's level: the rate its running speed is multiplied by.
/// </summary>
public class CharacterLevel
{
    public float SpeedRate { get; set; } = 1f;
}
