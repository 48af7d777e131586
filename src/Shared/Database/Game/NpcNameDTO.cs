/*
 * A data row that pairs an integer Id with an NpcName string.
 */
namespace Shared.Database.Game;

public class NpcNameDTO : MasterVO
{
    public int Id;
    public string NpcName;
}
