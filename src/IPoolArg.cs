/// <summary>
/// A pooled object that takes a number when it is handed out (a coin count, for example).
/// </summary>
public interface IPoolArg
{
    void SetArg(int arg);
}
