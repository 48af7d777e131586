/// <summary>
/// A setting after it was toggled: whether it is on now.
/// </summary>
public struct OptionResult
{
    public bool isOn;
}
