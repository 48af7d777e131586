/// <summary>
/// Whether a skating racer is still in the run or destroyed by a bad landing.
/// </summary>
public enum ManStateType
{
    Alive,
    Destroy,
}
