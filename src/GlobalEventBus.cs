using UniRx;
using UnityEngine;

/// <summary>
/// Race-wide events the racers listen to: other input sources, tricks and AI hand-over.
/// </summary>
public static class GlobalEventBus
{
    /// <summary>Stick input for monsters: direction, racer index, whether it is a monster.</summary>
    public static readonly Subject<(Vector2, int, bool)> MonsterInput = new Subject<(Vector2, int, bool)>();
    public static readonly Subject<(Vector2, int, bool)> JoystickInput = new Subject<(Vector2, int, bool)>();
    /// <summary>A trick for the racer of this index; 0 is every racer.</summary>
    public static readonly Subject<int> Trick = new Subject<int>();
    public static readonly Subject<Unit> OnAiCharacterSetActive = new Subject<Unit>();
    public static readonly ReactiveProperty<bool> IsAiToPlayer = new ReactiveProperty<bool>(false);
    public static readonly Subject<GameObject> OnSetAi = new Subject<GameObject>();
    public static readonly ReactiveCommand<TVSkinId> UpdateTVBeam = new ReactiveCommand<TVSkinId>();
}
