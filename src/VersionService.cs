/// <summary>
/// The app's version service; no member is called yet.
/// </summary>
public class VersionService
{
}
