namespace Game.Core.InGame
{
    /// <summary>
    /// The race's screen animations: the cut-ins and the result.
    /// </summary>
    public enum AnimatorType
    {
        CutIn,
        Result,
    }
}
