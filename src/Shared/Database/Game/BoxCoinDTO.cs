/*
 * A data row that pairs an integer Id with an integer Coin value.
 */
namespace Shared.Database.Game;

public class BoxCoinDTO : MasterVO
{
    public int Id;
    public int Coin;
}
