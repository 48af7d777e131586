/*
 * Bounces a racer off a trampoline. A coroutine finds the trampoline under the racer by tag,
 * falling back to any trampoline in the scene. It marks the trampoline jumped and notifies its
 * listeners, pushes the racer backward until the controller actually moves, then drives a forward
 * arc whose lift shrinks as the power decays to zero.
 */
using Story.Service.Chara;
using System.Collections;
using DG.Tweening;
using UnityEngine;

// トランポリンジャンプ時に呼ばれる
public class TrampolineState : BaseState
{
    private static readonly float JUMP_POWER = 100.0f;
    private static readonly float SPRING_MIN_Y = -599.9f;
    private static readonly float SPRING_MAX_Y = 120.2f;
    private Trampoline _jumper;

    private float _JumpDuration;

    public override void OnStart()
    {
        StartCoroutine(JumpAsync());
    }

    private IEnumerator JumpAsync()
    {
        var _JumpPower = JUMP_POWER;

        // 直下にあるやつをゲットする
        for (var i = 0; i < arg.Model.CurrentStairs.Length; i++)
        {
            var stairs = arg.Model.CurrentStairs[i];

            if (stairs.tag == "Trampoline")
            {
                _jumper = stairs.gameObject.GetComponent<Trampoline>();

                break;
            }
        }

        // 念のため
        if (_jumper == null)
        {
            _jumper = FindObjectOfType<Trampoline>();
        }

        _jumper.Jumped = true;
        _jumper.onJump?.Invoke(this);

        arg.View.TurnView(transform.position - _jumper.transform.position);
        var myTransform = transform;

        const float TrampolineSpeed = 100f;
        var startPos = myTransform.position;

        while (true)
        {
            // The racer is pushed backward each frame until the controller's position changes from
            // the start.
            arg.Controller
                .Move(arg.Controller.transform.forward * -1f * (TrampolineSpeed * Time.deltaTime));

            if (arg.Controller.transform.position != startPos)
            {
                // Keeps this transform in step with the controller.
                myTransform.position = arg.Controller.transform.position;
                break;
            }

            yield return null;
        }

        _JumpDuration = 0.05f;

        _jumper.CharaOnTrampoline = true;

        while (_JumpPower > 0)
        {
            var _move = transform.forward * 0.35f;
            var _rate = _JumpPower / JUMP_POWER;
            // The lift is quadratic in the remaining power: full power gives 100 × 1 × 0.0027 =
            // 0.27 per frame, and half power gives 0.0675.
            _move.y = _JumpPower * _rate * 0.0027f;

            arg.Controller.Move(_move);

            // Power falls by 100 / 0.05 = 2000 per second, so the arc lasts about 0.05 seconds.
            _JumpPower -= (JUMP_POWER / _JumpDuration) * Time.deltaTime;

            if (_JumpPower < 0)
            {
                _JumpPower = 0.0f;
            }

            yield return null;
        }
    }
}
