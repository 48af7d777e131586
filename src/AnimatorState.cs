/// <summary>
/// Groups state name strings as static readonly fields, each holding the same text as its own field
/// name, so code can refer to a field instead of repeating the literal; the second class does the
/// same for one parameter name.
/// </summary>
internal class AnimatorStateName
{
    public static readonly string Idle = "Idle";
    public static readonly string Run = "Run";
    public static readonly string Skate1 = "Skate1";
    public static readonly string Skate2 = "Skate2";
    public static readonly string Skate3 = "Skate3";
    public static readonly string Skate4 = "Skate4";
    public static readonly string Push = "Push";
    public static readonly string FallDown = "FallDown";
    public static readonly string Gondora = "Gondora";
    public static readonly string Goal = "Goal";
    public static readonly string SkiJump1 = "SkiJump1";
    public static readonly string SkiJump2 = "SkiJump2";
    public static readonly string Kick = "Kick";
    public static readonly string Circus = "Circus";
    public static readonly string Skate = "Skate";
    public static readonly string NeedleDamage = "NeedleDamage";
    public static readonly string Jump = "Jump";
    public static readonly string Panic = "Panic";
    public static readonly string Stumble = "Stumble";
    public static readonly string Sloop = "Sloop";
    public static readonly string Landing = "Landing";
}

/// <summary>
/// Holds a single name in the same field-per-string pattern, kept apart from the state names.
/// </summary>
internal class AnimatorParameterName
{
    public static readonly string PanicSpeed = "PanicSpeed";
}
