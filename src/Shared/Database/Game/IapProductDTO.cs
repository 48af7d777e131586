/*
 * Master row for an in-app product: two ids, two product id strings and an amount.
 */
namespace Shared.Database.Game
{
    public class IapProductDTO : MasterVO
    {
        public int Id;
        public int IapId;
        public string ProductId;
        public string ProductIdDebug;
        public int Amount;
    }
}
