/// <summary>
/// The bridge gimmick: a field gimmick that a racer crosses in the BridgeOnly state.
/// </summary>
public class BridgeOnlyGimmick : BaseGimmick
{
}
