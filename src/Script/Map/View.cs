namespace Script.Map
{
    /// <summary>The racer's view as the map states name it: the animations they play.</summary>
    public class View
    {
        public enum AnimationType
        {
            Ship,
            Run,
        }
    }
}
