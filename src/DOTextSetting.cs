/// <summary>
/// How DOText changes a text: over how many seconds.
/// </summary>
public class DOTextSetting
{
    public float duration;
}
