/*
 * Handles a racer reaching a normal goal. It records the current speed as the best speed, marks
 * the goal, swaps the loop sound for cheers, stops the body and faces it. It then shows whichever
 * snow flows the goal gimmick has, plays the goal sound and clear effect, and shows a speed
 * cut-in. After 3 s it completes the gimmick's animal showing. CompleteAction eases time scale to
 * 0.6 over 0.5 s and shows the goal cut-in and success result; ending the state clears the game
 * for the player.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using UnityEngine;
using Game.Util;
using UniRx;

public class GoalNormalState : BaseState
{
    private NormalGoalGimmick _goalGimmick;
    private bool isMax;

    public override void OnStart()
    {
        base.OnStart();
        _goalGimmick = (NormalGoalGimmick)_args.Gimmick;
        gimmickManager.UpdateBestSpeed(playerManager.CurrentSpeed);
        cutInManager.IsGoal = true;
        SoundManager.Instance.StopLoopSE();
        SoundManager.Instance.Play(AudioName.SE_GOAL_CHEERS);
        rb.velocity = Vector3.zero;
        SetLookAt();
        NormalGoal();
    }
    private void NormalGoal()
    {
        MiddleAction();
        SoundManager.Instance.Play(AudioName.SE_GOAL_NORMAL);
        CreateClearEffect();
        // isMax selects the max-speed cut-in; otherwise the best-speed one is shown.
        var bestSpeedCutIn = isMax ? AnimName.SPDMAX_HYPHEN_CUTIN.GetStateName() : AnimName.BESTSPD_CUTIN.GetStateName();
        AnimatorManager.Instance.Show(AnimatorType.CutIn, bestSpeedCutIn).GetAnimationLength();
    }

    private void MiddleAction()
    {
        // Each snow flow is optional on the gimmick, so each one is checked for null separately.
        if (_goalGimmick.smallSnowFlow != null)
        {
            _goalGimmick.smallSnowFlow.ForcedShow();
        }

        if (_goalGimmick.bigSnowFlow != null)
        {
            _goalGimmick.bigSnowFlow.ForcedShow();
        }

        // Tied to Cts, so the animal completes only if the 3000 ms wait is not cancelled first.
        UniTask.Delay(3000, cancellationToken: Cts.Token).ContinueWith(() =>
        {
            _goalGimmick.CompleteShowAnimal();
        });
    }

    public void CompleteAction()
    {
        // SetLink ties the tween to this object, so it is killed if the object is destroyed.
        DOVirtual.Float(Time.timeScale, 0.6f, 0.5f, val => Time.timeScale = val).SetLink(gameObject);
        AnimatorManager.Instance.Show(AnimatorType.CutIn, AnimName.GOAL_GAME.GetStateName()).GetAnimationLength();
        AnimatorManager.Instance.Show(AnimatorType.Result, AnimName.SUCCESS_RESULT.GetStateName());
    }

    private void CreateClearEffect()
    {
        cameraView.GoalCutIn();
        // Takes a pooled instance of the first particle prefab under this transform and stops its
        // second particle system, so the prefab needs at least two.
        var effects = ObjectPoolManager.Instance.Get(
            particlePrefabs[0], transform).GetComponentsInChildren<ParticleSystem>();
        effects[1].Stop();
    }

    private void Consume()
    {
    }

    /// <summary>The player's goal ends its race with the clear.</summary>
    public override void OnEnd()
    {
        if (_model.IsPlayer)
        {
            InGameManager.Instance.Clear();
        }
    }
}
