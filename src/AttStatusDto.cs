/// <summary>
/// Pairs an ATT status with whether an authorization request follows it.
/// </summary>
public class AttStatusDto
{
    public AttStatus attStatus { get; set; }
    public bool isAuthorizationTriggered { get; set; }
}
