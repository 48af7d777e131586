/// <summary>
/// Fixed values that the race's result animations use.
/// </summary>
public static class Const
{
    public static class Colony
    {
        public const int ID_COLONY_LEFT = 0;
    }

    public static class AnimId
    {
        public const string MOVE = "Move";
        public const string CUSTOM_MOVE = "CustomMove";
    }

    public static class Character
    {
        /// <summary>The player's character id.</summary>
        public const int CHARACTER_ID_PLAYER = 1;
    }

    public const string PLAYER_TAG = "Player";

    /// <summary>Speeds (units per second) of the mowing machinery and the ship gimmicks.</summary>
    public const float MOWING_MOVE_SPEED = 10f;
    public const float SHIP_MOVE_SPEED = 10f;
}
