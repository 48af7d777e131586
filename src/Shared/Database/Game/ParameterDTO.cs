/*
 * Master row that pairs a keyword with a float Number value.
 */
namespace Shared.Database.Game
{
    public class ParameterDTO : MasterVO
    {
        public int Id;
        public string Keyword;
        public float Number;
    }
}
