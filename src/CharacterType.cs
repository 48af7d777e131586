/// <summary>
/// Who drives a racer: the player (User) or the computer (NPC); Monster and Enemy are driven by the computer too.
/// </summary>
public enum CharacterType
{
    User,
    NPC,
    Monster,
    Enemy,
}
