/*
 * Carries a racer through a shortcut item. OnStart disables the controller and starts MoveAsync,
 * which places the racer at the first point at the target's height, faces it toward the second
 * point and steps it forward each frame until it is within one unit. The controller is then
 * re-enabled and the finish callback runs. The callback registered in Init raises OnFinishedMove
 * and switches to the Normal state. The loop's token is tied to the controller's destruction.
 */
using Cysharp.Threading.Tasks;
using Story.Service.Chara;
using System;
using System.Threading;
using UnityEngine;
using UniRx;
using Script.Map;

public class ShortCutState : BaseState
{
    /// <summary>
    /// Units per second.
    /// </summary>
    private static readonly float movingSpeed = 10;

    private Action _onFinishedMoving;

    private readonly Subject<Unit> _onFinishedMove = new Subject<Unit>();
    /// <summary>The racer has been carried to the shortcut's exit.</summary>
    public IObservable<Unit> OnFinishedMove => _onFinishedMove;

    /// <summary>At the exit the racer runs on.</summary>
    public override void Init(StateArguments stateArguments, CharacterStateType type)
    {
        base.Init(stateArguments, type);
        RegisterOnFinishedMoving(() =>
        {
            _onFinishedMove.OnNext(Unit.Default);
            SetState(CharacterStateType.Normal);
        });
    }

    public override void OnStart()
    {
        arg.Controller.enabled = false;
        _ = MoveAsync(arg.Model.ShortCutItem, arg.Controller.GetCancellationTokenOnDestroy());
    }

    /// <summary>
    /// This replaces the stored callback, so a later call overrides the one set in Init.
    /// </summary>
    public void RegisterOnFinishedMoving(Action onFinishedMoving)
    {
        _onFinishedMoving = onFinishedMoving;
    }

    private async UniTask MoveAsync(ShortCutItem item, CancellationToken token)
    {
        var target = item.Target;
        // item.Points must hold at least two entries.
        var first = item.Points[0];
        var second = item.Points[1];

        var targetPositionY = target.position.y;
        // The height is taken from the target, not from the first point.
        var firstWithTargetY = new Vector3(first.position.x, targetPositionY, first.position.z);
        arg.Model.Sensor.Reset();
        arg.Controller.transform.position = firstWithTargetY;
        arg.Animator.Play(View.AnimationType.Run.ToString());

        // Facing uses only the horizontal direction, because the target's y is replaced with the
        // racer's own y.
        SetRotation(second.position);
        await MoveAnimation(second.position, token);

        arg.Controller.detectCollisions = true;
        _onFinishedMoving?.Invoke();
    }

    private void SetRotation(Vector3 targetPosition)
    {
        arg.Controller.transform.rotation = Quaternion.LookRotation(Vector3.Normalize(new Vector3(targetPosition.x,
            arg.Controller.transform.position.y,
            targetPosition.z) - arg.Controller.transform.position));
    }

    private async UniTask MoveAnimation(Vector3 targetPosition, CancellationToken token)
    {
        while (Vector3.Distance(arg.Controller.transform.position, targetPosition) > 1f)
        {
            var targetDirection = new Vector3(targetPosition.x, arg.Controller.transform.position.y, targetPosition.z)
                                  - arg.Controller.transform.position;

            // Blending by 5 * deltaTime turns the racer gradually rather than snapping it.
            arg.Controller.transform.rotation = Quaternion.Lerp(arg.Controller.transform.rotation,
                Quaternion.LookRotation(targetDirection), 5 * Time.deltaTime);

            var controllerTransform = arg.Controller.transform;
            arg.View.TurnView(controllerTransform.forward);
            // The controller is off during the carry, so the racer's transform is moved.
            controllerTransform.position += controllerTransform.forward * (movingSpeed * Time.deltaTime);

            await UniTask.WaitForEndOfFrame(token);
        }

        // The controller is re-enabled here, before MoveAsync runs the finish callback.
        arg.Controller.enabled = true;
    }
}
