/*
 * Drives whole races: the home screen and name entry, stage building from fields, racing, falling,
 * clearing and returning home. It also checks the character model directly: its block gauge, its
 * speed by field, and its state registry. Further tests cover how the character manager parses ids
 * and how the stage order moves after a retry or a next. UI text is read by object path, the
 * engine clock is advanced, and the model values, transforms and in-game state are compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Looked up anew on each access, so after a restart it finds the field in the current scene.
    /// </summary>
    static InputField NameField => Find(Home + "/_nameInputField").GetComponent<InputField>();

    /// <summary>
    /// Every racer, the player included, must be in the given state.
    /// </summary>
    static void AssertRacers(CharacterStateType state) => Assert.All(Racers, r => Assert.Equal(state, r.Model.GetCurrentType()));

    [Fact]
    public void HomeShowsTheStageStartsOnlyWithANameAndKeepsTheName()
    {
        FirstLaunch();
        Assert.Equal("STAGE-1", Text(Home + "/_stageLevelText"));
        // With no name entered, a start click leaves every racer Ready after one second, so the
        // race has not begun.
        Click(Home + "/_startBtn");
        Engine.RunSeconds(1);
        AssertRacers(CharacterStateType.Ready);
        NameField.text = "Ann";
        Assert.Equal("Ann", Text(Home + "/_inputFieldNameText"));
        // onEndEdit is invoked by hand because setting text does not raise it; the name is only
        // committed on this call.
        NameField.onEndEdit.Invoke("Ann");
        Click(Home + "/_startBtn");
        Assert.Equal("Ann", Text("CharacterManager/Player/_nameCanvas/_nameText"));
        // The name survives a restart and is shown again in the home field.
        Restart(7);
        Assert.Equal("Ann", Text(Home + "/_inputFieldNameText"));
        Click(Home + "/_startBtn");
        Engine.Step();
        // With a name kept, one step after the start click every racer is Normal and the game is
        // PLAYING.
        AssertRacers(CharacterStateType.Normal);
        Assert.Equal(InGameState.PLAYING, InGameManager.Instance.CurrentInGameState.Value);
    }

    [Fact]
    public void TheStageIsBuiltFieldAfterFieldWithBlocksAGoalAndTheRacersReady()
    {
        Start(3);
        Assert.Equal(new[] { "FieldStraight(Clone)", "FieldHole(Clone)", "FieldWide(Clone)" }, Fields.Select(f => f.name));
        // Neighbouring fields join up. Each field's exit waypoint equals the next field's entry
        // waypoint, and its MaxZ equals the next field's MinZ to three decimals.
        Assert.All(Fields.Zip(Fields.Skip(1)), p => Assert.Equal(p.First.getWayPoint[1].transform.position, p.Second.getWayPoint[0].transform.position));
        Assert.All(Fields.Zip(Fields.Skip(1)), p => Assert.Equal(p.First.MaxZ, p.Second.MinZ, 3));
        // Every field holds at least one block, and all of its blocks are active and inside its
        // bounds.
        Assert.All(Fields, f => Assert.True(f.BlockList.Count > 0 && f.BlockList.All(b => b.IsActive && f.Contains(b.transform.position))));
        Assert.All(Fields, f => Assert.True(f.Contains(f.GetRandomPosition())));
        // The goal is a NormalGoalGimmick placed at the far end of the last field.
        Assert.Equal(Fields[2].MaxZ, Assert.IsType<NormalGoalGimmick>(StageManager.Instance.GoalGimmick).transform.position.z, 3);
        Assert.Equal(new[] { "Player", "Npc2", "Npc3" }, Racers.Select(r => r.name));
        // Every racer starts on the first field, inside its area.
        Assert.All(Racers, r => Assert.True(r.Model.CurrentField == Fields[0] && Fields[0].Contains(r.transform.position)));
        AssertRacers(CharacterStateType.Ready);
        // Each racer's head label shows with its active head.
        Assert.All(Racers, r => Assert.True(r.GetComponentsInChildren<RectTransform>(true).Single(t => t.name == "_nameCanvasRtf").gameObject.activeInHierarchy));
    }

    [Fact]
    public void ARacerOnceDestroyedNoLongerHearsTheAiEvent()
    {
        StartRace();
        var npc = Racers[1].gameObject;
        var heard = new List<GameObject>();
        // The using declaration disposes the subscription at the end of the method. Racers[0]
        // hearing the event proves it was broadcast, so the NPC's absence shows it stopped
        // listening when destroyed.
        using var heardAi = UniRx.ObservableExtensions.Subscribe(GlobalEventBus.OnSetAi, heard.Add);
        UnityEngine.Object.Destroy(npc);
        // Destroy takes effect at the end of the frame, hence the step before the event is raised.
        Engine.Step();
        GlobalEventBus.IsAiToPlayer.Value = true;
        // IsAiToPlayer is set only around the broadcast and cleared in finally, so a throwing
        // OnNext cannot leave it on.
        try { GlobalEventBus.OnAiCharacterSetActive.OnNext(UniRx.Unit.Default); }
        finally { GlobalEventBus.IsAiToPlayer.Value = false; }
        Assert.Contains(Racers[0].gameObject, heard);
        Assert.DoesNotContain(npc, heard);
    }

    [Fact]
    public void TheRaceRunsSteersCollectsCountsFieldsAndTheCameraFollows()
    {
        StartRace();
        Engine.RunSeconds(2);
        // Two seconds in, every racer is past z = -10.
        Assert.All(Racers, r => Assert.True(r.transform.position.z > -10f));
        Assert.All(Racers.Skip(1), r => Assert.NotEqual(0f, r.transform.position.x)); // NPCs steer on their own input
        var (player, body) = (Racers[0].Model, Find("CharacterManager/Player").transform);
        var x = body.position.x;
        Drag(60, 0.3f);
        // The drag must move the player more than half a unit to the right of where it was.
        Assert.True(body.position.x > x + 0.5f);
        RunUntil(() => player.CurrentField == Fields[1], 5);
        // Blocks taken fill the gauge and leave their field.
        Assert.True(player.BlockCount.Value > 0 && Fields[0].BlockList.Count <= Fields[0].TotalNumBlock - player.BlockCount.Value);
        // Progress reads fields reached over the three fields of the stage.
        Assert.Equal("1/3", Text("InGame/_view/_stageProgressText"));
        RunUntil(() => player.CurrentField == Fields[2], 5);
        Assert.Equal("2/3", Text("InGame/_view/_stageProgressText"));
        // The playing camera trails the player by 10 units in z, to one decimal.
        Assert.Equal(body.position.z - 10f, Find("CameraManager/_playingCam").transform.position.z, 1);
        // Back from the goal camera, the playing camera shows again.
        CameraManager.Instance.SetGoalCam(body);
        CameraManager.Instance.SetPlayingCam(body);
        Assert.True(CameraManager.Instance.FollowCamera.gameObject.activeSelf);
    }

    [Fact]
    public void HideBlocksTakesARacersOwnBlocksAndANearBlockIsTheRacersOwn()
    {
        FirstLaunch();
        var player = Racers[0].Model;
        var pos = Racers[0].transform.position;
        // With no blocks of the racer on the field, its own position is the answer.
        Assert.Equal(pos, BlockManager.Instance.GetNearBlockPosition(Fields[0], 1099, pos, 0, 10));
        // Racer 1099's blocks are tagged 99, seven for each of its blocks.
        player.CharacterID = 1099;
        // The model is given a new id and one block before the blocks are created.
        player.IncreaseBlockCount();
        BlockManager.Instance.CreateBlocks(0);
        var own = Fields[0].BlockList.Where(b => b.CharacterID == 99).ToList();
        Assert.Equal(7, own.Count);
        BlockManager.Instance.HideBlocks(player.Status.CharacterId, 0);
        Engine.RunSeconds(2);
        Assert.All(own, b => Assert.False(b.IsActive));
        // Blocks tagged 0 stay active, so hiding affects one racer's blocks only.
        Assert.All(Fields[0].BlockList.Where(b => b.CharacterID == 0), b => Assert.True(b.IsActive));
    }

    [Fact]
    public void FallingIntoTheHoleEndsInGameOverAndNextReplaysTheStage()
    {
        StartRace();
        // This timing and the leftward drag take the player into the hole field; one second later
        // it is in FallDown.
        Engine.RunSeconds(5.5f);
        Drag(-100, 0.4f);
        Engine.RunSeconds(1);
        Assert.Equal(CharacterStateType.FallDown, Racers[0].Model.GetCurrentType());
        RunUntil(() => Find("InGame/_view/_gameOverPanel").activeSelf, 5);
        Assert.Equal(InGameState.GameOver, InGameManager.Instance.CurrentInGameState.Value);
        Click("InGame/_view/_gameOverPanel/_nextBtn");
        // After next and two steps, home shows stage 1 again with every racer Ready.
        Engine.Step(2);
        Assert.Equal("STAGE-1", Text(Home + "/_stageLevelText"));
        AssertRacers(CharacterStateType.Ready);
    }

    [Fact]
    public void ReachingTheGoalClearsAndNextGoesOnToTheNextStageForGood()
    {
        StartRace();
        // The player reaches the goal with no input, within the 20 s limit.
        RunUntil(() => Find("InGame/_view/_clearPanel").activeSelf, 20);
        Assert.Equal(InGameState.Clear, InGameManager.Instance.CurrentInGameState.Value);
        Click("InGame/_view/_clearPanel/_nextBtn");
        Engine.RunSeconds(1);
        Assert.Equal("STAGE-2", Text(Home + "/_stageLevelText"));
        // The goal's slow motion must not carry over into the next stage.
        var timeScale = Time.timeScale;
        Restart(7);
        Assert.Equal("STAGE-2", Text(Home + "/_stageLevelText"));
        // Stage 2 brings a fourth racer.
        Assert.Equal(new[] { "Player", "Npc2", "Npc3", "Npc4" }, Racers.Select(r => r.name));
        Assert.Equal(1f, timeScale);
    }

    [Fact]
    public void HomeReturnReloadsTheMainSceneWithAFreshRace()
    {
        StartRace();
        Engine.RunSeconds(6);
        // Six seconds into the race, the home-return button is showing.
        Assert.True(Find(Home + "/_homeReturnBtn").activeInHierarchy);
        Click(Home + "/_homeReturnBtn");
        Engine.Step(2);
        // After the reload, the state is Ready and progress reads 0/3.
        Assert.Equal((InGameState.Ready, "0/3"), (InGameManager.Instance.CurrentInGameState.Value, Text("InGame/_view/_stageProgressText")));
        Assert.True(Find(Home + "/_startBtn").GetComponent<Button>().interactable);
        Assert.Same(Fields[0], StageManager.Instance.CurrentField);
        AssertRacers(CharacterStateType.Ready);
        // Every racer has an empty gauge and is back behind z = -10.
        Assert.All(Racers, r => Assert.True(r.Model.BlockCount.Value == 0 && r.transform.position.z < -10f));
    }

    [Fact]
    public void TheBlockGaugeIgnoresGainsWhileLiftingOrReturningAndResets()
    {
        // A bare model with no view and a field of five blocks; the limit is derived from that
        // total.
        var model = new CharacterModel(1, 0, "Bob", null, null) { CurrentField = Add<Field>() };
        model.CurrentField.TotalNumBlock = 5;
        model.SetLimitBlockCount();
        model.IncreaseBlockCount();
        // Each state is registered with a placeholder BaseState before it is entered, because
        // SetState throws for an unregistered type. The gain attempted while in that state is
        // ignored.
        foreach (var type in new[] { CharacterStateType.FieldGimmickLift, CharacterStateType.ReturnStartPosition })
        {
            model.AddState(type, Add<BaseState>(type.ToString()));
            model.SetState(type);
            model.IncreaseBlockCount();
        }
        // Only the gain made before the two states counts, leaving 1.
        Assert.Equal(1, model.BlockCount.Value);
        model.SetMaxBlockCount();
        // For a field of five blocks, filling the gauge gives 25.
        Assert.Equal(25, model.BlockCount.Value);
        // ResetBlockCount empties the gauge and also sets the field level back to 1 after
        // SetFieldLevel(3).
        model.SetFieldLevel(3);
        model.ResetBlockCount();
        Assert.Equal((0, 1), (model.BlockCount.Value, model.FieldLevel.Value));
    }

    [Fact]
    public void AFullGaugeTakesNoMoreBlocks()
    {
        StartRace();
        var player = Racers[0].Model;
        // A full gauge stays at the limit after three seconds of running over blocks.
        player.SetMaxBlockCount();
        Engine.RunSeconds(3);
        Assert.Equal(player.LimitBlockCount, player.BlockCount.Value);
    }

    [Fact]
    public void FieldLevelsTwoAndFourSpeedUpOnlyThePlainRun()
    {
        Start(3);
        var model = Racers[0].Model;
        // Setting CurrentField alone changes the plain speed: the second field gives 12, which is
        // 1.5 times the 8 of the other two.
        Assert.Equal(new[] { 8f, 12f, 8f }, Fields.Select(f => { model.CurrentField = f; return model.GetMovingSpeed("MOVE_SPEED"); }));
        // CurrentField is left on the third field, and the speed at a gimmick is 8.
        Assert.Equal(8f, model.GetMovingSpeedAtGimmick("MOVE_SPEED"));
    }

    [Fact]
    public void CreateCharactersPutsThePlayerFirstThenTheNpcsOfTheIdString()
    {
        Start(3);
        var manager = CharacterManager.Instance;
        // The id string lists NPCs only. The player, id 1, is put first, and CharacterIdList keeps
        // the parsed NPC ids in order.
        manager.CreateCharacters("4,2");
        Assert.Equal(new[] { 1, 4, 2 }, manager.CharacterList.Select(c => c.Model.CharacterID));
        Assert.Equal(new[] { "Lena", "Mia" }, manager.CharacterList.Skip(1).Select(c => c.Model.CharacterName));
        Assert.Equal(new[] { 4, 2 }, manager.CharacterIdList);
        // A trailing comma leaves an empty piece that fails integer parsing.
        Assert.Throws<FormatException>(() => manager.CreateCharacters("2,"));
        // Id 9 matches no NPC, and creation throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => manager.CreateCharacters("2,9"));
    }

    [Fact]
    public void TheStateRegistryKeepsThePreviousStateOnReentryAndRejectsUnknownTypes()
    {
        // No view is needed; states are plain components registered by hand.
        var model = new CharacterModel(2, 1, "Mia", null, new Shared.Database.Game.NpcDTO());
        BaseState ready = Add<BaseState>("Ready"), normal = Add<BaseState>("Normal");
        model.AddState(CharacterStateType.Ready, ready);
        model.AddState(CharacterStateType.Normal, normal);
        // Setting Normal twice keeps Ready as the previous state, so re-entering the current state
        // does not overwrite it.
        model.SetState(CharacterStateType.Ready);
        model.SetState(CharacterStateType.Normal);
        model.SetState(CharacterStateType.Normal);
        Assert.Same(ready, model.PreviousState);
        Assert.Same(normal, model.CurrentState);
        // Goal was never registered, so SetState throws and the current state stays Normal.
        Assert.Throws<KeyNotFoundException>(() => model.SetState(CharacterStateType.Goal));
        Assert.Equal(CharacterStateType.Normal, model.GetCurrentType());
        // A type can be registered only once, even with a different state object.
        Assert.Throws<ArgumentException>(() => model.AddState(CharacterStateType.Ready, normal));
    }

    [Fact]
    public void ClearMovesTheStageOrderOnAndGameOverKeepsIt()
    {
        Start(3);
        var first = InGameManager.Instance;
        // RetryStage reloads the scene: after two steps a new InGameManager exists, and the stage
        // number and order are still 1.
        first.RetryStage();
        Engine.Step(2);
        Assert.NotSame(first, InGameManager.Instance);
        Assert.Equal((1, 1), (GameService.Player.Info.CurrentStageNum, InGameManager.Instance.Order.OrderNum));
        // NextStage moves the player's stage, the order number and the current stage record's id
        // on to 2.
        InGameManager.Instance.NextStage();
        Engine.Step(2);
        Assert.Equal((2, 2, 2), (GameService.Player.Info.CurrentStageNum, InGameManager.Instance.Order.OrderNum, GRGameManager.Instance.StageService.NowStageDTO.Id));
    }
}
