/// <summary>
/// Tag strings as static readonly fields, each holding its own field name, used in place of
/// repeated literals.
/// </summary>
internal class InGameTagName
{
    public static readonly string Start = "Start";
    public static readonly string End = "End";
    public static readonly string CarryBall = "CarryBall";
    public static readonly string Character = "Character";
    public static readonly string Item = "Item";
    public static readonly string Block = "Block";
    public static readonly string Field = "Field";
}
