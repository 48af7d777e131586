namespace Shared.Database.Game
{
    /// <summary>
    /// Field record, pairing an Id with the Name it is referred to by.
    /// </summary>
    public class FieldDTO : MasterVO
    {
        public int Id;
        public string Name;
    }
}
