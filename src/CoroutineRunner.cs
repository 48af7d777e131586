/// <summary>
/// Runs coroutines for plain classes.
/// </summary>
public class CoroutineRunner : GRSingletonMonoBehaviour<CoroutineRunner>
{
}
