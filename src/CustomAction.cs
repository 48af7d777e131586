/// <summary>
/// Callbacks for callers that need one and have nothing to do.
/// </summary>
public static class CustomAction
{
    public static readonly System.Action NullCallBack = () => { };
}
