/*
 * Names each character state. ShipState plays its animation by the Ship member's name, so renaming
 * that member changes the requested animation.
 */
using UnityEngine;

namespace Story.Service.Chara
{
    /// <summary>
    /// キャラクターの状態
    /// ステートで使用
    /// </summary>
    public enum CharacterStateType
    {
        None,
        Move,
        RubocarMove,
        Jump,
        JumpFall,
        DrugCapsuleJump,
        AcupunctureHitJump,
        SlopeJump,
        CannonMove,
        Trampoline,
        TrampolineMove,
        TrampolineFall,
        Lift,
        Climb,
        Ship,
        Bridge,
        ShortCut
    }
}
