/*
 * Starts a race on a chosen stage and steps the engine until a racer's state changes, then checks
 * where the racer ends up, which field it is on and what the gimmick shows. The two lookup helpers
 * read one gimmick of a type from the StageManager's lists. RideThrough gives the after-gimmick
 * tests one shared sequence: wait for the ride state, check the model points at that gimmick, wait
 * for Normal, then check the end point, the next field and that the other racers have passed it or
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>The rides of stages 3 (slope jump, trampoline, motorcycle, bridge) and 4 (gondola), and the goal's rate cubes.</summary>
public class StageThreeAndFourRideTests : GameTest
{
    /// <summary>
    /// Single() throws when the list holds none or several of type T, so a stage with two gimmicks
    /// of one type fails here.
    /// </summary>
    static T AfterGimmick<T>() where T : BaseAfterGimmick => StageManager.Instance.AfterGimmickList.OfType<T>().Single();

    /// <summary>
    /// Every racer that reaches the after-gimmick rides it in its state, ends on its end point and runs
    /// on from the next field.
    /// </summary>
    static void RideThrough<T>(CharacterStateType state, Func<CharacterModel, T> current, float seconds) where T : BaseAfterGimmick
    {
        var gimmick = AfterGimmick<T>();
        // The gimmick's parent field is read before the ride, so the racer's field can later be
        // compared with the one after it.
        var field = gimmick.transform.parent.GetComponent<Field>();
        var player = Racers[0].Model;
        // RunUntil steps 60 frames a second and asserts the condition at the end, so 15 allows up
        // to 900 frames before failing.
        RunUntil(() => player.GetCurrentType() == state, 15);
        // current reads the model's own reference, such as m => m.CurrentSlopeJump, so the model
        // must be bound to this exact instance.
        Assert.Same(gimmick, current(player));
        RunUntil(() => player.GetCurrentType() == CharacterStateType.Normal, seconds);
        // Only z is compared, to one decimal place; x and y are not checked here.
        Assert.Equal(gimmick.EndTransform.position.z, Racers[0].transform.position.z, 1);
        RunUntil(() => player.CurrentField == field.GetNextField(), 1);
        // A racer counts once it has ended the race or stands beyond the gimmick's z, so racers
        // still riding keep the wait going for up to 5 seconds.
        RunUntil(() => Racers.All(r => r.Model.IsEnd || r.transform.position.z > gimmick.transform.position.z), 5);
    }

    [Fact]
    public void Stage3SlopeJumpLaunchesTheRacerHighAndLandsItOnTheNextField()
    {
        StartRace(3);
        // The names are compared as a sequence, so their order in the list matters too.
        Assert.Equal(new[] { "SlopeJump", "Trampoline" }, StageManager.Instance.AfterGimmickList.Select(g => g.AfterGimmickType.ToString()));
        var top = 0f;
        RunUntil(() => Racers[0].Model.GetCurrentType() == CharacterStateType.SlopeJump, 15);
        // The condition keeps the highest y seen in top on each frame and stops when y passes 5 or
        // the jump state ends; the next assert tells which of the two happened.
        RunUntil(() => (top = Mathf.Max(top, Racers[0].transform.position.y)) > 5f || Racers[0].Model.GetCurrentType() != CharacterStateType.SlopeJump, 3);
        Assert.True(top > 5f);
        RideThrough(CharacterStateType.SlopeJump, m => m.CurrentSlopeJump, 3);
        // After landing the racer stands at height 0, to one decimal place.
        Assert.Equal(0f, Racers[0].transform.position.y, 1);
    }

    [Fact]
    public void Stage3TrampolineBouncesTheRacerToItsEnd()
    {
        StartRace(3);
        RideThrough(CharacterStateType.Trampoline, m => m.CurrentTrampoline, 3);
        Assert.True(AfterGimmick<Trampoline>().Jumped);
    }

    [Fact]
    public void Stage4GondolaCarriesTheRacerInItsBoxAcrossToTheNextField()
    {
        StartRace(5);
        var gondora = AfterGimmick<Gondora>();
        RunUntil(() => Racers[0].Model.GetCurrentType() == CharacterStateType.Gondora, 15);
        // One more second after entering the state gives the gondola time to show its entry door.
        Engine.RunSeconds(1);
        Assert.True(gondora.transform.Find("_enterDoorTrn").gameObject.activeSelf);
        RideThrough(CharacterStateType.Gondora, m => m.CurrentGondora, 10);
    }

    [Fact]
    public void AtTheGoalTheRateCubesShowAndThePlayersBlocksPickItsCube()
    {
        StartRace(1);
        var goal = Assert.IsType<NormalGoalGimmick>(StageManager.Instance.GoalGimmick);
        // Only instantiated cubes, whose names end with "(Clone)", are counted, so a template
        // among the children is left out.
        var cubes = goal.GetComponentsInChildren<RateCube>(true).Where(c => c.name.EndsWith("(Clone)")).ToList();
        Assert.Equal(10, cubes.Count);
        Assert.All(cubes, c => Assert.False(c.gameObject.activeSelf));
        // The racer may arrive in either Goal or MoveSpecialIdle, so both end the wait.
        RunUntil(() => Racers[0].Model.GetCurrentType() is CharacterStateType.Goal or CharacterStateType.MoveSpecialIdle, 20);
        Assert.All(cubes, c => Assert.True(c.gameObject.activeSelf));
        // LastCount is the block count clamped to 1..10: 0 blocks gives 1 and 25 gives 10.
        Assert.Equal(Mathf.Clamp(Racers[0].Model.BlockCount.Value, 1, 10), goal.LastCount);
        // Cubes 0, 1 and 9 read x1.0, x1.1 and x1.9, so each cube adds 0.1 to the rate.
        Assert.Equal(new[] { "x1.0", "x1.1", "x1.9" }, new[] { 0, 1, 9 }.Select(i => cubes[i].GetComponentInChildren<Text>(true).text));
    }

    [Fact]
    public void RulesARideEndsClampedOnItsEndPointAndTheBlockCountPicksTheRateCube()
    {
        StartRace(3);
        var slopeJump = AfterGimmick<SlopeJump>();
        var body = Racers[0].transform;
        RunUntil(() => Racers[0].Model.GetCurrentType() == CharacterStateType.SlopeJump, 15);
        // A rider put past the end point is clamped onto it and runs on.
        body.position = slopeJump.EndTransform.position + new Vector3(1f, 4f, 5f);
        // One frame is enough for the ride to clamp the body onto its end point and return to
        // Normal.
        Engine.Step();
        Assert.Equal(slopeJump.EndTransform.position.z, body.position.z, 3);
        Assert.Equal(slopeJump.EndTransform.position.y, body.position.y, 3);
        Assert.Equal(CharacterStateType.Normal, Racers[0].Model.GetCurrentType());

        var goal = (NormalGoalGimmick)StageManager.Instance.GoalGimmick;
        // The count is clamped as for LastCount: 0 gives rate 1.0, 5 gives 1.4, and 25 clamps to
        // the tenth cube and 1.9.
        Assert.Equal(1f, goal.ShowRateCubes(0).Rate);
        Assert.Equal(1.4f, goal.ShowRateCubes(5).Rate, 3);
        Assert.Equal(1.9f, goal.ShowRateCubes(25).Rate, 3);
        // After the call with 25, LastRatePosition is the destination of cube index 9.
        Assert.Equal(goal.GetRateCubeDest(9).position, goal.LastRatePosition);
    }

    static T Gimmick<T>() where T : BaseGimmick => StageManager.Instance.GimmickList.OfType<T>().Single();

    [Fact]
    public void Stage3MotorcycleMovesOnlyWhileSteeredAndEveryRacerRunsOnFromTheNextField()
    {
        StartRace(3);
        var field = Gimmick<MotorcycleGimmick>().transform.parent.GetComponent<Field>();
        var player = Racers[0].Model;
        RunUntil(() => player.GetCurrentType() == CharacterStateType.Motorcycle, 15);
        // With no joystick input the racer's z must stay within 0.001 over 0.1 s.
        var z = Racers[0].transform.position.z;
        Engine.RunSeconds(0.1f);
        Assert.Equal(z, Racers[0].transform.position.z, 3);
        // Drag(0, 0.2f, 100) pushes straight up from the stick's centre for 0.2 s.
        Drag(0, 0.2f, 100);
        Assert.True(Racers[0].transform.position.z > z + 1f);
        RunUntil(() => player.GetCurrentType() == CharacterStateType.Normal, 1);
        Assert.True(player.CurrentMotorcycleGimmick.IsCompleted);
        Assert.Same(field.GetNextField(), player.CurrentField);
        RunUntil(() => Racers.Skip(1).All(r => r.Model.CurrentMotorcycleGimmick?.IsCompleted == true && r.Model.CurrentField != field), 10);
        // The distinct count equals the racer count only if each racer had its own motorcycle.
        Assert.Equal(Racers.Count, Racers.Select(r => r.Model.CurrentMotorcycleGimmick).Distinct().Count());
    }

    [Fact]
    public void Stage3BridgeIsCrossedOnlyWithASidewaysDragAndEndsWhenItsPlanksRunOut()
    {
        StartRace(3);
        var bridge = Gimmick<BridgeOnlyGimmick>();
        var player = Racers[0].Model;
        RunUntil(() => player.GetCurrentType() == CharacterStateType.BridgeOnly, 20);
        Engine.RunSeconds(1);
        Assert.Equal(CharacterStateType.BridgeOnly, player.GetCurrentType());
        Assert.Equal(bridge.transform.position.z, Racers[0].transform.position.z, 3);
        // The goal moved on past the bridge's planks: a plank is laid once a unit of the way, so the
        // eight run out about eight units on, not in the first few frames.
        StageManager.Instance.GoalGimmick.transform.position += new Vector3(0, 0, 20);
        var z = Racers[0].transform.position.z;
        Drag(60, 0.2f);
        Assert.False(player.CurrentBridgeOnlyGimmick.IsCompleted);
        // The planks used lie between 1 and the z gained plus one.
        Assert.InRange(player.CurrentBridgeOnlyGimmick.ConsumedCount, 1, Racers[0].transform.position.z - z + 1);
        Drag(60, 1);
        Assert.True(player.CurrentBridgeOnlyGimmick.IsCompleted);
        // The count is compared with a default BridgeOnlyConfig's ConsumeCount.
        Assert.True(player.CurrentBridgeOnlyGimmick.ConsumedCount >= new BridgeOnly.BridgeOnlyConfig().ConsumeCount);
        Assert.True(player.IsEnd); // the bridge's field is the last: the racer is put on the goal
        RunUntil(() => Racers.Skip(1).All(r => r.Model.CurrentBridgeOnlyGimmick?.IsCompleted == true && r.Model.IsEnd), 10);
    }
}
