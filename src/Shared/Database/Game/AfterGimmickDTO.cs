/*
 * A data row that pairs an integer Id with a Name.
 */
namespace Shared.Database.Game;

public class AfterGimmickDTO : MasterVO
{
    public int Id;
    public string Name;
}
