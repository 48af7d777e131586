/*
 * Master row for an A/B test keyword, with an IsTest flag and a start and end time.
 */
namespace Shared.Database.Game
{
    public class AbTestDTO : MasterVO
    {
        public int Id;
        public string Keyword;
        public int IsTest;
        public System.DateTime startTime;
        public System.DateTime endTime;
    }
}
