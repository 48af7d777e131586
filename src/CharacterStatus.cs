/// <summary>
/// Who a racer is: its character id and who drives it.
/// </summary>
public class CharacterStatus
{
    public int CharacterId { get; }
    public CharacterType CharacterType { get; set; }

    public CharacterStatus(int characterId, CharacterType characterType)
    {
        CharacterId = characterId;
        CharacterType = characterType;
    }
}
