namespace Shared.Database.Game
{
    /// <summary>
    /// Gimmick record, pairing an Id with the Name it is referred to by.
    /// </summary>
    public class GimmickDTO : MasterVO
    {
        public int Id;
        public string Name;
    }
}
