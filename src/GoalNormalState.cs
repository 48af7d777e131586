using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using Game.Core.InGame.MoveObject;
using UnityEngine;
using Game.Core.EffectPool;
using Game.Util;
using UniRx;

public class GoalNormalState : BaseState
{
    private NormalGoalGimmick _goalGimmick;
    private bool isMax;

    public override void OnStart()
    {
        base.OnStart();
        // The best speed is recorded before velocity is zeroed, so the speed at arrival is the one
        // kept.
        _goalGimmick = (NormalGoalGimmick)_args.Gimmick;
        gimmickManager.UpdateBestSpeed(playerManager.CurrentSpeed);
        cutInManager.IsGoal = true;
        AudioManager.Instance.StopLoopSE();
        AudioManager.Instance.PlaySE(AudioName.SE_GOAL_CHEERS);
        rb.velocity = Vector3.zero;
        SetLookAt();
        NormalGoal();
    }
    private void NormalGoal()
    {
        MiddleAction();
        AudioManager.Instance.PlaySE(AudioName.SE_GOAL_NORMAL);
        CreateClearEffect();
        // The max-speed cut-in is chosen only when isMax is set; otherwise the best-speed cut-in
        // plays.
        var bestSpeedCutIn = isMax ? AnimName.SPDMAX_HYPHEN_CUTIN.GetDepertuatedEnum() : AnimName.BESTSPD_CUTIN.GetDepertuatedEnum();
        AnimatorManager.Instance.Show(AnimatorType.CutIn, bestSpeedCutIn).GetAnimationLength();
    }

    private void MiddleAction()
    {
        if (_goalGimmick.smallSnowFlow != null)
        {
            _goalGimmick.smallSnowFlow.ForcedShow();
        }

        if (_goalGimmick.bigSnowFlow != null)
        {
            _goalGimmick.bigSnowFlow.ForcedShow();
        }

        // Animals appear 3 seconds after the snow effects; cancelling the state's token stops
        // this.
        UniTask.Delay(3000, cancellationToken: Cts.Token).ContinueWith(() =>
        {
            _goalGimmick.CompleteShowAnimal();
        });
    }

    public void CompleteAction()
    {
        // Eases time scale to 0.6 over half a second while the goal cut-in and result screen open.
        DOVirtual.Float(Time.timeScale, 0.6f, 0.5f, val => Time.timeScale = val);
        var animlength = AnimatorManager.Instance.Show(AnimatorType.CutIn, AnimName.GOAL_GAME.GetDepertuatedEnum()).GetAnimationLength();
        AnimatorManager.Instance.Show(AnimatorType.Result, AnimName.SUCCESS_RESULT.GetDepertuatedEnum());
    }

    private void CreateClearEffect()
    {
        cameraView.GoalCutIn();
        var effects = EffectPool.Instance.Get(1,
            prefab: particlePrefabs[0]).GetComponentsInChildren<ParticleSystem>();
        // The second particle system in the pooled clear effect is stopped immediately, so only
        // the others play.
        effects[1].Stop();
    }

    private void Consume()
    {
    }
}
