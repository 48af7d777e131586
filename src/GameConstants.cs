using UnityEngine;

/// <summary>
/// Fixed tuning values of the racers' look and the NPCs' steering.
/// </summary>
public static class GameConstants
{
    // Growth of the racer's skin and its lean.
    public static readonly Vector3 DefaultPlayerSkinScale = Vector3.one;
    public static readonly Vector3 CharacterDefaultScale = Vector3.one;
    public const float CharacterScaleUpNumerator = 1f;
    public const float CharacterScaleUpDenominator = 4f;
    public const float CharacterScaleUpTime = 0.3f;
    public const float BaseBodyImportVelocity = 1f;
    public const float MaxBodyImportVelocity = 3f;
    public const float MaxBodyImportNum3 = 3f;
    public const float BodyImportPower = 10f;
    public const float CharacterMoveAmount = 0.1f;
    public const float UpperBodyRotationRate = 10f;
    public const float HeadRoundSpeed = 10f;

    // NPC steering: a forward bias with a random sideways jitter.
    public static readonly Vector2 NpcMoveOffset = new Vector2(0f, 1f);
    public const float NpcMoveXPower = 0.5f;
    public static readonly Vector3 LastBlockPosition = new Vector3(0f, 0f, 1000f);
    public static readonly Vector3 Goal = new Vector3(0f, 0f, 1100f);
    public const float GimmickEnableZTransform = 10f;
}
