/*
 * Handles a racer reaching the goal as one timed sequence. After the same best-speed, sound and
 * stop steps as start, it faces the racer and shows the clear effect. It then waits 1.36 s, plays
 * the goal sound and awaits the goal cut-in's animation length. Finally it shows the success
 * result, eases time scale to 0.6 and switches to MoveSpecialIdle. Ending the state clears the
 * game for the player.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using UnityEngine;
using UniRx;
using Game.Util;

public class GoalState : BaseState
{
    public override void OnStart()
    {
        base.OnStart();
        gimmickManager.UpdateBestSpeed(playerManager.CurrentSpeed);
        cutInManager.IsGoal = true;
        SoundManager.Instance.StopLoopSE();
        SoundManager.Instance.Play(AudioName.SE_GOAL_CHEERS);
        rb.velocity = Vector3.zero;
        GoalAsync().Forget();
    }

    private async UniTask GoalAsync()
    {
        SetLookAt();
        CreateClearEffect();
        // This delay takes no cancellation token.
        await UniTask.Delay(1360);
        SoundManager.Instance.Play(AudioName.SE_GOAL_NORMAL);
        // The result waits until the goal cut-in's animation length has passed.
        await AnimatorManager.Instance.Show(AnimatorType.CutIn, AnimName.GOAL_GAME.GetStateName()).GetAnimationLength();
        AnimatorManager.Instance.Show(AnimatorType.Result, AnimName.SUCCESS_RESULT.GetStateName());
        DOVirtual.Float(Time.timeScale, 0.6f, 0.5f, val => Time.timeScale = val).SetLink(gameObject);
        SetState(CharacterStateType.MoveSpecialIdle);
    }

    private void CreateClearEffect()
    {
        cameraView.GoalCutIn();
        var effects = ObjectPoolManager.Instance.Get(
            particlePrefabs[0], transform).GetComponentsInChildren<ParticleSystem>();
        // The pooled effect needs at least two particle systems; the second is stopped.
        effects[1].Stop();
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
