/*
 * Master row that maps a keyword to a Text string.
 */
namespace Shared.Database.Game
{
    public class WordDTO : MasterVO
    {
        public int Id;
        public string Keyword;
        public string Text;
    }
}
