/// <summary>
/// The kinds of pooled objects; each is a PrefabManager prefab of the same name.
/// </summary>
public enum ObjectPoolType
{
    CharacterState,
    JumpEffect,
    Magnet,
    ToyRobot,
    ItemGetEffect,
    SkiBoard,
    CoinEffect,
}
