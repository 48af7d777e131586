/// <summary>
/// Sound effect names of the racers' pickups.
/// </summary>
public static class SEType
{
    public const string PlayerGemGet = "PlayerGemGet";
    public const string PlayerGemGet10 = "PlayerGemGet10";
    public const string PlayerGemGet100 = "PlayerGemGet100";
    public const string ShipConsume = "ShipConsume";
    public const string SubmarineConsume = "SubmarineConsume";
}
