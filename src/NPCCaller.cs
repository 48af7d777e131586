/// <summary>
/// The NPC caller's racer, as the states reach it.
/// </summary>
public partial class NPCCaller
{
    public CharacterModel GetNpcModel()
    {
        return _model;
    }

    /// <summary>A call at a call point: the racer may force its field's goal clear.</summary>
    private void ExceCall(int fieldLevel, CharacterModel model, UnityEngine.Transform callPoint)
    {
        ForceClearGimmick(model, fieldLevel);
    }
}
