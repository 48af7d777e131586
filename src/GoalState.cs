using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using Game.Core.InGame.MoveObject;
using Game.Core.UI.InGame;
using UnityEngine;
using UniRx;
using Game.Util;
using Game.Core.EffectPool;

public class GoalState : BaseState
{
    public override void OnStart()
    {
        base.OnStart();
        gimmickManager.UpdateBestSpeed(playerManager.CurrentSpeed);
        cutInManager.IsGoal = true;
        AudioManager.Instance.StopLoopSE();
        AudioManager.Instance.PlaySE(AudioName.SE_GOAL_CHEERS);
        rb.velocity = Vector3.zero;
        GoalAsync().Forget();
    }

    /// <summary>
    /// The goal sound waits 1.36 s after the clear effect; the result screen opens only after the
    /// goal cut-in's length has passed.
    /// </summary>
    private async UniTask GoalAsync()
    {
        SetLookAt();
        CreateClearEffect();
        await UniTask.Delay(1360);
        AudioManager.Instance.PlaySE(AudioName.SE_GOAL_NORMAL);
        await AnimatorManager.Instance.Show(AnimatorType.CutIn, AnimName.GOAL_GAME.GetDepertuatedEnum()).GetAnimationLength();
        AnimatorManager.Instance.Show(AnimatorType.Result, AnimName.SUCCESS_RESULT.GetDepertuatedEnum());
        DOVirtual.Float(Time.timeScale, 0.6f, 0.5f, val => Time.timeScale = val);
        // Time is slowed to 0.6 and the character switches to special idle once the result screen
        // is shown.
        SetState(CharacterStateType.MoveSpecialIdle);
    }

    private void CreateClearEffect()
    {
        cameraView.GoalCutIn();
        var effects = EffectPool.Instance.Get(1,
            prefab: particlePrefabs[0]).GetComponentsInChildren<ParticleSystem>();
        effects[1].Stop();
    }

}
