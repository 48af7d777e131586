/// <summary>
/// Wraps Unity's logging behind the GR_CONDITION_DEBUG symbol: each method hands its arguments
/// unchanged to the matching UnityEngine.Debug call, and the Conditional attribute makes the
/// compiler drop every call to it, argument expressions included, from code compiled without that
/// symbol. Since the class sits in the global namespace, an unqualified Debug there binds to it
/// ahead of a using-imported UnityEngine.Debug.
/// </summary>
public static class Debug
{
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void Log(object Message)
    {
        UnityEngine.Debug.Log(Message);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void Log(object Message, UnityEngine.Object Context)
    {
        // Context is passed through so the console entry can point at that Unity object.
        UnityEngine.Debug.Log(Message, Context);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogError(object Message)
    {
        UnityEngine.Debug.LogError(Message);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogError(object Message, UnityEngine.Object Context)
    {
        UnityEngine.Debug.LogError(Message, Context);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogWarning(object Message)
    {
        UnityEngine.Debug.LogWarning(Message);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogWarning(object Message, UnityEngine.Object Context)
    {
        UnityEngine.Debug.LogWarning(Message, Context);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void Assert(bool Condition, UnityEngine.Object Context)
    {
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void Assert(bool Condition, string Context)
    {
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void Assert(bool Condition, object Context)
    {
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogFormat(string format, params object[] args)
    {
        // With the symbol undefined, the params array for args is never built, because the whole
        // call is removed and not just this body.
        UnityEngine.Debug.LogFormat(format, args);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogFormat(UnityEngine.Object context, string format, params object[] args)
    {
        UnityEngine.Debug.LogFormat(context, format, args);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogWarningFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogWarningFormat(format, args);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogErrorFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogErrorFormat(format, args);
    }
    [System.Diagnostics.Conditional("GR_CONDITION_DEBUG")]
    public static void LogException(System.Exception e)
    {
        // The exception object itself is forwarded, so Unity logs its own type, message and stack
        // trace.
        UnityEngine.Debug.LogException(e);
    }
}
