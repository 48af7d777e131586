using System;
using UnityEngine;

/// <summary>
/// The bridge gimmick: a field gimmick that a racer crosses in the BridgeOnly state.
/// </summary>
public class BridgeOnlyGimmick : BaseGimmick
{
    /// <summary>The racer crossing, and the planks it has laid.</summary>
    public CharacterModel Rider { get; private set; }
    public int ConsumedCount { get; private set; }

    public override void Init(int charaId)
    {
        base.Init(charaId);
        ConsumedCount = 0;
    }

    /// <summary>A racer reaches the bridge: it crosses its own copy in the BridgeOnly state.</summary>
    public override CharacterStateType RideState => CharacterStateType.BridgeOnly;

    private BaseState _riderState;

    protected override void Board(BaseState state)
    {
        Rider = state.Model;
        _riderState = state;
        state.Model.CurrentBridgeOnlyGimmick = this;
    }

    /// <summary>One plank is laid under the racer.</summary>
    public void Consume()
    {
        ConsumedCount++;
    }

    /// <summary>The planks ran out: the rest of the way is laid at once, the bridge closes and the racer runs on from the next field.</summary>
    public void ConsumeExit(int count, Action onDone)
    {
        ConsumedCount += count;
        Close();
        onDone?.Invoke();
        _riderState.RunOnNextField();
    }
}
