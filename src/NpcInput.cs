/*
 * Steers an NPC racer. Init caches the model, its NPC master data and the moving transform, then
 * recomputes _destination on every state change. GetDirection supplies the input on each call: a
 * random, jittered push during Fever or normal play, and a straight forward push while the state
 * is Gimmick.
 */
using UniRx;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// NPC操作に関するStrategy実装
/// </summary>
public class NpcInput : MonoBehaviour
{
    private CharacterModel _model;
    private Shared.Database.Game.NpcDTO _npcDto;
    private Transform _transform;
    private Vector3 _destination;
    private int _moveToGimmickBlockLevel;
    
    private const float ResearchDistance = 0.5f; // ターゲットを再探索する頻度
    private bool _isEnterGoal = false;

    public void Init(CharacterModel model)
    {
        _model = model;

        _npcDto = _model.GetNpcCharacterMaster();
        _transform = model.MoveController.transform;
        
        _model.State
              .Subscribe(state =>
               {
                   SetDestination();
               })
              .AddTo(gameObject);
    }

    private void SetDestination()
    {
        if (_model.IsEnd) return;
        SetNormalDestination();
    }

    private void SetNormalDestination()
    {
        // Once past the last block, _isEnterGoal stays true, so the goal remains the destination
        // even if the NPC falls back.
        if (_transform.position.z > GameConstants.LastBlockPosition.z)
        {
            _isEnterGoal = true;
        }

        if (_isEnterGoal)
        {
            _destination = GameConstants.Goal;
        }
        else
        {
            _destination = new Vector3(_transform.position.x, 5f, GameConstants.LastBlockPosition.z);
        }
    }

    private void SetMoveToGimmickBlockLevel()
    {
        // Random.Range with ints excludes the upper bound, so the level runs from 0 to 30. Then z
        // = 8 × level + GimmickEnableZTransform, so level 2 gives 16 plus that offset.
        _moveToGimmickBlockLevel = Random.Range(0, 31);
        _destination = new Vector3(0, 5f, (8 * _moveToGimmickBlockLevel) + GameConstants.GimmickEnableZTransform);
    }

    public Vector2 GetDirection()
    {
        // フィーバー中は常に移動
        if (InGameManager.Instance.CurrentInGameState.Value == InGameState.Fever)
        {
            return GetGondoraDirection();
        }

        if (_model.State.Value == CharacterStateType.Gimmick)
        {
            // Gimmick中はNavMeshを無視して進む
            return GetGimmickDirection();
        }
        return GetGondoraDirection();
    }

    private static Vector2 GetGondoraDirection()
    {
        // A random point in the unit circle scaled by NpcMoveXPower, shifted by NpcMoveOffset so
        // the average push points along the offset.
        var direction = Random.insideUnitCircle * GameConstants.NpcMoveXPower;
        direction += GameConstants.NpcMoveOffset;
        return direction;
    }

    private Vector2 GetGimmickDirection()
    {
        var movePower = this._npcDto.GetMoveSpeed();
        // There is no sideways part; y is twice the NPC's move speed.
        return new Vector2(0, movePower * 2);
    }
}
