/*
 * Decorates log messages with Unity rich-text colour tags, and compiles each call away unless
 * GR_CONDITION_DEBUG is defined. Log and LogError add a white frame-count prefix read from
 * GRGameManager's ParameterService, but only once GRGameManager.IsCreated() returns true, so
 * messages logged earlier carry no prefix. The ABLog family puts a bracketed class label in front
 * of the message.
 */
using System.Diagnostics;
public static class GRDebug
{
    public enum LogColor
    {
        Black,
        Blue,
        Brown,
        Cyan,
        Darkblue,
        Green,
        Grey,
        Lightblue,
        Lime,
        Magenta,
        Maroon,
        Navy,
        Olive,
        Orange,
        Purple,
        Red,
        Teal,
        Yellow
    };

    [Conditional("GR_CONDITION_DEBUG")]
    public static void Log(string msg)
    {
        // Here the colour goes on before the prefix, so the frame tag sits outside the green tag,
        // while the other two overloads wrap the prefix inside their colour.
        msg = ColorText(msg, LogColor.Green);
        if (GRGameManager.IsCreated())
            msg = string.Format("<color=#ffffff>[F:{0}]</color>{1}", GRGameManager.Instance.ParameterService.FrameCount, msg);

        UnityEngine.Debug.Log(msg);
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void Log(string msg, LogColor col)
    {
        if (GRGameManager.IsCreated())
            msg = string.Format("<color=#ffffff>[F:{0}]</color>{1}", GRGameManager.Instance.ParameterService.FrameCount, msg);

        msg = ColorText(msg, col);
        UnityEngine.Debug.Log(msg);
    }

	[Conditional("GR_CONDITION_DEBUG")]
    public static void LogError(string msg)
    {
        if (GRGameManager.IsCreated())
            msg = string.Format("<color=#ffffff>[F:{0}]</color>{1}", GRGameManager.Instance.ParameterService.FrameCount, msg);

        msg = ColorText(msg, LogColor.Red);
        UnityEngine.Debug.LogError(msg);
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void DBLog(string msg)
    {
        msg = ColorText(msg, LogColor.Cyan);
        UnityEngine.Debug.Log(msg);
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void AdLog(string msg)
    {
        msg = ColorText(msg, LogColor.Magenta);
        UnityEngine.Debug.Log(msg);
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void ABLog(string msg, string klass)
    {
        msg = ColorText(msg, LogColor.Magenta);
        // Trace for ABLog("x", "Svc"): <color=Magenta>x</color> becomes <color=Maroon>[Svc]
        // <color=Magenta>x</color></color>, so only the label renders maroon.
        msg = ColorText((string.Format("[{0}] ", klass)) + msg, LogColor.Maroon);
        UnityEngine.Debug.Log(msg);
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void ABLog(string msg)
    {
        ABLog(msg, "ABTestService");
    }

    [Conditional("GR_CONDITION_DEBUG")]
    public static void LABLog(string msg)
    {
        ABLog(msg, "ABTestLogic");
    }

    private static string ColorText(string msg, LogColor col)
    {
        // The enum member name is the tag value, so LogColor.Darkblue yields
        // <color=Darkblue>msg</color>, and renaming a member changes the output.
        return string.Format("<color={0}>{1}</color>", col.ToString(), msg);
    }
}
