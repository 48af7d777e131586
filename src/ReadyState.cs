/*
 * Prepares a stage: hides the snow and exit rotator, waits for the stage load to report
 * completion, then plays the racer's idle animation. The subscription is made before Generate is
 * called.
 */
using System;
using Cinemachine;
using Cysharp.Threading.Tasks;
using UniRx;
using UnityEngine;

public class ReadyState : BaseState
{
    public override void OnStart()
    {
        StageConductor.instance.SnowBehaviour.gameObject.SetActive(false);
        StageConductor.instance.ExitRotator.gameObject.SetActive(false);

        StageConductor.instance.OnLoadAsObservable()
            .Where(state => state.IsCompleted)
            .Subscribe(a => { _ = StageIntroStart(); });

        StageConductor.instance.Generate();
    }

    /// <summary>The racer waits at the start of the stage, idle.</summary>
    private async UniTask StageIntroStart()
    {
        PlayAnimation(Constant.Tag.IDLE);
        await UniTask.Yield();
    }
}
