/*
 * Master row with an order id, a transaction name and a value name.
 */
namespace Shared.Database.Game
{
    public class TenjinEventDTO : MasterVO
    {
        public int Id;
        public int OrderId;
        public string TransactionName;
        public string ValueName;
    }
}
