/*
 * Master row with an id, an integer Time, and Title and Desc strings.
 */
namespace Shared.Database.Game
{
    public class PushDTO : MasterVO
    {
        public int Id;
        public int Time;
        public string Title;
        public string Desc;
    }
}
