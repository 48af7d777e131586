using System;
using UnityEngine;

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

    /// <summary>The racer's speed on a ride: master data's MOVE_SPEED.</summary>
    public float MoveSpeed => GRGameManager.Instance.ParameterService.GetParam("MOVE_SPEED");

    public CharacterStatus PlayerStatus => this;

    /// <summary>Hands the colliders inside the box ahead of the racer to check.</summary>
    public bool PartialObstacleCheck(Vector3 center, Vector3 halfExtents, Vector3 direction, Func<Collider[], bool> check)
    {
        return check(Physics.OverlapBox(center, halfExtents, Quaternion.LookRotation(direction)));
    }
}
