using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UniRx;
using Xunit;

/// <summary>The rides of stages 1 (drill, elevator, mower) and 2 (car slope, ship).</summary>
public class StageOneAndTwoRideTests : GameTest
{
    static CharacterModel Player => Racers[0].Model;

    /// <summary>Each racer's states, in the order it takes them.</summary>
    static Dictionary<CharacterModel, List<CharacterStateType>> RecordStates()
    {
        var states = Racers.ToDictionary(r => r.Model, r => new List<CharacterStateType>());
        foreach (var model in states.Keys) model.CurrentStateType.Subscribe(states[model].Add);
        return states;
    }

    static void AssertRodeThenRanOn(List<CharacterStateType> states, CharacterStateType ride)
    {
        var at = states.IndexOf(ride);
        Assert.True(at >= 0, ride + " not ridden: " + string.Join(",", states));
        Assert.Contains(states.Skip(at + 1).First(), new[] { CharacterStateType.Normal, CharacterStateType.MoveSpecialIdle });
    }

    [Fact]
    public void StageOneRacersRideTheDrillTheElevatorAndTheMowerAndReachTheGoal()
    {
        StartRace();
        var states = RecordStates();
        // The drill ride ends with the racer on the second field.
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.Drill, 10);
        var drill = Player.CurrentDrillGimmick;
        var wallY = drill.LastObstacleWall.transform.position.y;
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.Normal, 5);
        Assert.Equal(Fields[1], Player.CurrentField);
        Assert.Equal(Fields[1].Start.z, Racers[0].transform.position.z, 1);
        // The machine stopped on its end point and broke the wall on its way.
        Assert.Equal(drill.DrillEndTransform.position.z, drill.DrillMachineryTransform.position.z, 3);
        Engine.RunSeconds(1);
        Assert.True(drill.LastObstacleWall.transform.position.y < wallY);

        RunUntil(() => Find("InGame/_view/_clearPanel").activeSelf, 30);
        foreach (var racer in states.Values)
        {
            AssertRodeThenRanOn(racer, CharacterStateType.Drill);
            AssertRodeThenRanOn(racer, CharacterStateType.Elevator);
        }
        AssertRodeThenRanOn(states[Player], CharacterStateType.Mowing);
        AssertRodeThenRanOn(states[Racers[1].Model], CharacterStateType.Mowing);
        // Each racer rode a copy of its own.
        Assert.Equal(3, Player.MyGimmickList.Count);
        Assert.All(Player.MyGimmickList, g => Assert.Equal(Player.CharacterID, g.CharacterID));
    }

    [Fact]
    public void TheMowerUsesItsGaugeInFourStepsThenSendsItsRacerOn()
    {
        StartRace();
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.Mowing, 30);
        var mower = Player.CurrentMowingGimmick;
        RunUntil(() => Player.GetCurrentType() != CharacterStateType.Mowing, 5);
        // Three steps fill the gauge to 3/4; the fourth ends the ride and puts the mower away.
        Assert.Equal(0.75f, mower.ProgressBar.Value, 3);
        Assert.False(mower.gameObject.activeSelf);
        Assert.Null(Fields[2].GetNextField());
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.Goal, 1);
        Assert.True(Find("InGame").GetComponentInChildren<UI_Gimmick_Consume>(true).gameObject.activeSelf);
    }

    [Fact]
    public void StageTwoRacersRideTheCarSlopeAndTheShipAndReachTheGoal()
    {
        StartRace(2);
        var player = Player;
        var states = RecordStates();
        // The player takes most of the first field's blocks: the debug menu's +10 on its own.
        Click("DebugMenu/_btn");
        Click("DebugMenu/MainMenu_Menu/list/item1");
        Find("DebugMenu/InGame/InGame_Menu/list/item4").GetComponent<Toggle>().isOn ^= true;
        RunUntil(() => player.GetCurrentType() == CharacterStateType.CarSlope, 10);
        var car = player.CurrentCarSlopeGimmick;
        RunUntil(() => player.GetCurrentType() != CharacterStateType.CarSlope, 10);
        // The car ran to its end and sent the player on once, to the ship's field, with its blocks left.
        Assert.True(car.IsCompleted);
        Assert.False(car.transform.Find("_smokeEffect").gameObject.activeSelf);
        Assert.Equal(Fields[1], player.CurrentField);
        var blocks = player.BlockCount.Value;
        Assert.True(blocks > 0);
        InGameManager.Completed = false;
        RunUntil(() => player.GetCurrentType() == CharacterStateType.Ship, 10);
        Assert.Equal(blocks, player.BlockCount.Value);
        RunUntil(() => Find("InGame/_view/_clearPanel").activeSelf, 40);
        AssertRodeThenRanOn(states[player], CharacterStateType.CarSlope);
        AssertRodeThenRanOn(states[player], CharacterStateType.Ship);
        // The player rode its ship to the end (the arrival's own path; the other racers' cars took all
        // their blocks, so their ships failed at once).
        var ship = player.MyGimmickList.OfType<ShipGimmick>().Single();
        Assert.True(ship.IsCompleted);
        Assert.Null(player.CurrentShipGimmick);
        Assert.True(InGameManager.Completed);
    }

    [Fact]
    public void ACarThatRunsOutOfBlocksStumblesAndItsRacerRunsOn()
    {
        StartRace(2);
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.CarSlope, 10);
        var car = Player.CurrentCarSlopeGimmick;
        RunUntil(() => Player.GetCurrentType() != CharacterStateType.CarSlope, 10);
        // The car took every block and stood on its stumble point, smoking.
        Assert.Equal(0, Player.BlockCount.Value);
        Assert.Equal(car.StumbleTransform.position, car.CarTransform.position);
        Assert.True(car.transform.Find("_smokeEffect").gameObject.activeSelf);
        Assert.Equal(CharacterStateType.Normal, Player.GetCurrentType());
        Assert.Equal(Fields[1], Player.CurrentField);
    }

    [Fact]
    public void AMowerStepsAgainAfterAStepEndsAndAForcedClearRunsItToItsEndMarkerOnce()
    {
        var mower = Add<MowingGimmick>("Mower");
        mower.transform.position = new Vector3(0f, 0f, 50f);
        mower.SawTransform.localPosition = new Vector3(0f, 0f, 0.5f);
        mower.MowingEndTransform.localPosition = new Vector3(0f, 0f, 30f);
        mower.LastObstacleWall.transform.localPosition = new Vector3(0f, 0f, 25f);
        var (machine, completed) = (mower.MowingMachineryTransform, 0);
        mower.CompleteAction = () => completed++;
        typeof(MowingGimmick).GetProperty(nameof(MowingGimmick.MaxPosZ)).SetValue(mower, 100f);
        // A step that ended (and so was killed) lets the next one start.
        mower.MoveMowingMachinery();
        Engine.RunSeconds(10.5f);
        Assert.Equal(60f, machine.position.z, 2);
        mower.MoveMowingMachinery();
        Engine.RunSeconds(1);
        Assert.Equal(61f, machine.position.z, 1);
        // A forced clear runs the machine on to its end marker, and completes once.
        mower.OnForcedClear();
        Engine.RunSeconds(12);
        Assert.Equal(mower.MowingEndTransform.position.z, machine.position.z, 2);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void AWallUnderAMovedRootSinksStraightDown()
    {
        var root = new GameObject("Root").transform;
        root.position = new Vector3(5f, 2f, 30f);
        var wall = Add<ObstacleWall>("Wall");
        wall.transform.SetParent(root, false);
        var start = wall.transform.position;
        wall.Destruction();
        Engine.RunSeconds(6);
        var end = wall.transform.position;
        Assert.Equal((start.x, start.y - 50f, start.z), (end.x, end.y, end.z));
    }

    sealed class NextFieldProbe : BaseState
    {
        public void Next() => EnterNextField();
        public void NextAfterGimmick() => EnterAfterGimmick();
    }

    /// <summary>Seeds Random so that the development build's debug ad skip (3 draws in 10) is not drawn next.</summary>
    static void NoDebugSkip()
    {
        var seed = Enumerable.Range(0, 100).First(n => { UnityEngine.Random.InitState(n); return UnityEngine.Random.Range(0, 10) >= 3; });
        UnityEngine.Random.InitState(seed);
    }

    [Fact]
    public void EnterNextFieldTakesAnAdBreakOnceTheAdTermIsPastAndMovesTheRacerToItsGoalOffset()
    {
        // Before the start, so the racer stands still.
        FirstLaunch();
        Engine.Step();
        var racer = Racers[0];
        var probe = racer.gameObject.AddComponent<NextFieldProbe>();
        probe.Init(new StateArguments(Player, Player.MoveController, racer.GetComponent<CharacterAnimator>(),
            racer.GetComponent<CharacterView>(), racer.GetComponent<UnityEngine.AI.NavMeshAgent>()), CharacterStateType.None);
        // Within the first AD_TERM fields no break is due.
        var fields = Player.GetCurrentFieldCount;
        NoDebugSkip();
        probe.Next();
        Assert.Equal(0, Player.GetAdCount);
        Assert.Equal(fields + 1, Player.GetCurrentFieldCount);
        // The goal moves the racer on by the common goal offset (10) from the next field's point.
        var z = racer.transform.localPosition.z;
        Engine.RunSeconds(1);
        Assert.Equal(z + 10, racer.transform.localPosition.z, 1);
        // Fields past the term: one break after a gimmick, not a second one from EnterNextField's check.
        for (var i = 0; i < Data.AD_TERM + 1; i++) Player.NextField();
        probe.NextAfterGimmick();
        Assert.Equal(1, Player.GetAdCount);
        // On the last field, with no goal gimmick reached, there is no next field to read.
        Assert.Null(StageManager.Instance.CurrentField.GetNextField());
        probe.Next();
        Assert.Same(Fields[^1], StageManager.Instance.CurrentField);
    }
}
