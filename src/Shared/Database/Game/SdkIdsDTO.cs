/*
 * Master row that maps a keyword to separate iOS and Android id strings.
 */
namespace Shared.Database.Game
{
    public class SdkIdsDTO : MasterVO
    {
        public int Id;
        public string Keyword;
        public string Ios;
        public string Android;
    }
}
