/*
 * Checks the in-race items. The speed-up pad and the shortcut portal play a rewarded ad before
 * their effect starts. The needle trap sets the needle state and can end the race. The effect base
 * class is exercised through a local subclass that counts expiries. Most tests start a race, steer
 * the player, advance the engine clock, and then read racer state, console output and the item's
 * named child objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UniRx;
using Xunit;

public class ItemTests : GameTest
{
    /// <summary>
    /// Racer 0 is the player; its model holds the speed, state and item fields that the assertions
    /// read.
    /// </summary>
    static CharacterModel Player => Racers[0].Model;

    /// <summary>The player steers onto the speed-up pad right of the lane on stage 1's first field.</summary>
    static SpeedUpItem StepOnSpeedUp()
    {
        // Assert.Single fails if the first field holds no speed-up pad or more than one, so the
        // helper never silently picks one.
        var item = Assert.Single(Fields[0].GetComponentsInChildren<SpeedUpItem>());
        Engine.RunSeconds(1);
        Drag(100, 0.8f);
        // The pad is returned so callers can check its button, icon and loading children
        // afterwards.
        return item;
    }

    [Fact]
    public void TheSpeedUpItemPlaysTheRewardAdAndTheRacerRunsFasterForTheEffectsTime()
    {
        StartRace();
        var normal = Player._finalSpeed;
        var item = StepOnSpeedUp();
        // RunUntil takes a time limit in seconds and returns a time; below, that returned time is
        // compared with 5 s.
        RunUntil(Player.IsSpeedUp, 2);
        Assert.Contains("MAX: show rewarded ad", Output.ToString());
        // The speed-up multiplies the speed captured before the pad by 1.5, checked to three
        // decimals; for example, a base of 8 becomes 12.
        Assert.Equal(normal * 1.5f, Player._finalSpeed, 3);
        // Once the ad has played, the pad shows its reward icon in place of its button; both are
        // found by child name.
        Assert.True(item.transform.Find("_rewardIconRoot").gameObject.activeSelf);
        Assert.False(item.transform.Find("_button").gameObject.activeSelf);
        // The effect ends after ItemSpeedUpTime (5 s), and the racer runs at its old speed.
        Assert.Equal(5f, RunUntil(() => !Player.IsSpeedUp(), 6), 1);
        Assert.False(Player.IsSpeedUp());
        // The speed is compared with a freshly computed plain move speed, not with the value
        // captured earlier, because the move speed depends on the field the racer is now on.
        Assert.Equal(Player.GetMovingSpeed("MOVE_SPEED"), Player._finalSpeed, 3);
        // The trail has settled 2 units short of its racer, measured from its default point.
        var trail = Racers[0].transform.Find("_speedUpParticle/_speedUpParticle");
        // Comparing the trail's z across one more step checks that it has stopped moving, not
        // where it stopped.
        var z = trail.localPosition.z;
        Engine.Step();
        Assert.Equal(z, trail.localPosition.z, 3);
    }

    [Fact]
    public void TheShortcutPlaysTheRewardAdAndCarriesTheRacerFromThePortalsEntryToItsExit()
    {
        StartRace();
        // Stage 1's second field holds the shortcut portal, its pad right of the lane.
        var portal = Fields[1].EntryShortCutGimmick;
        // The portal must be active and a direct child of the second field.
        Assert.True(portal.gameObject.activeInHierarchy && portal.transform.parent == Fields[1].transform);
        RunUntil(() => Player.CurrentField == Fields[1], 6);
        Drag(100, 0.6f);
        // Entering the ShortCut state shows that the pad was taken; the ad output is checked right
        // after.
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.ShortCut, 1);
        Assert.Contains("MAX: show rewarded ad", Output.ToString());
        // One step into the shortcut, the racer has been moved to the doorway's x, to one decimal.
        Engine.Step();
        var body = Racers[0].transform;
        Assert.Equal(portal.DoorwayPoint.position.x, body.position.x, 1);
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.Normal, 3);
        // Back in Normal, the racer is within 1 unit of the exit point, and the model keeps the
        // portal's item as its shortcut item.
        Assert.True(Vector3.Distance(body.position, portal.PortalPoint.position) <= 1f);
        Assert.Same(portal.GetComponentInChildren<ShortCutItem>(), Player.ShortCutItem);
        Engine.RunSeconds(0.5f);
        // Half a second later the racer is more than 3 units past the exit in z, so it is running
        // forward again.
        Assert.True(body.position.z > portal.PortalPoint.position.z + 3f);
    }

    [Fact]
    public void WithNoAdReadyTheItemWaitsAndTheEffectDoesNotStart()
    {
        StartRace();
        // An ad unit that never loads: no rewarded ad is ever ready.
        var unit = GameService.Database.SdkIds.Values.First(e => e.Keyword == "VideoAdMax");
        (unit.Ios, unit.Android) = ("unfilled", "unfilled");
        // Both platform ids were changed, so the outcome does not depend on which platform is
        // active.
        var item = StepOnSpeedUp();
        Engine.RunSeconds(3);
        Assert.False(Player.IsSpeedUp());
        Assert.DoesNotContain("MAX: show rewarded ad", Output.ToString());
        Assert.False(item.transform.Find("_rewardIconRoot").gameObject.activeSelf);
        // A loading image rotated away from identity shows the pad is still waiting, while the
        // reward icon stays hidden.
        Assert.NotEqual(Quaternion.identity, item.transform.Find("_loadingImageRoot").localRotation);
    }

    [Fact]
    public void LeavingTheShortcutButtonBeforeItIsDownStartsNothingAndTheButtonGoesBackToRest()
    {
        FirstLaunch();
        var item = Fields[1].EntryShortCutGimmick.GetComponentInChildren<ShortCutItem>();
        var button = item.transform.Find("_button");
        var rest = button.localPosition.y;
        // Hit and exit are called directly, one step apart, so the racer leaves before the button
        // has gone down.
        item.OnHitCharacter(Racers[0].View, Player);
        Engine.Step();
        item.OnExitCharacter(Racers[0].View, Player);
        Engine.RunSeconds(3);
        Assert.False(item.IsPressedButton);
        Assert.DoesNotContain("MAX: show rewarded ad", Output.ToString());
        // The button's local y returns to the value captured before the hit, checked to three
        // decimals.
        Assert.Equal(rest, button.localPosition.y, 3);
    }

    /// <summary>
    /// A minimal effect for testing the base class: invoking does nothing, the end condition is a
    /// 500 ms delay that honours its cancellation token, and Expired counts expiries that come with
    /// a non-null item.
    /// </summary>
    sealed class TimedEffect : ItemsEffectBase
    {
        public int Expired;
        protected override void OnInitialize() { }
        protected override void OnInvokeEffect(ItemBase item) { }
        protected override void OnExpireEffect(ItemBase item) { if (item != null) Expired++; }
        protected override UniTask EffectEndCondition(ItemBase item, CancellationToken token) => UniTask.Delay(500, cancellationToken: token);
        /// <summary>
        /// Exposes the protected cancel, so a test can stop a running effect from outside.
        /// </summary>
        public void Cancel() => CancelItemEffect();
    }

    [Fact]
    public void AnEffectInvokedAgainAfterACancelRunsToItsEnd()
    {
        FirstLaunch();
        var (effect, item) = (new TimedEffect(), Fields[0].GetComponentInChildren<SpeedUpItem>());
        // Invoke, cancel, then invoke again. After 1 s, which is twice the 500 ms delay, exactly
        // one expiry is counted across both invocations.
        effect.OnInvokeItemEffect(item);
        effect.Cancel();
        effect.OnInvokeItemEffect(item);
        Engine.RunSeconds(1);
        Assert.Equal(1, effect.Expired);
    }

    /// <summary>Stage 2 started: its first field holds the needle trap StageManager places.</summary>
    static NeedleTrapItem StartAtTrap()
    {
        StartRace(2);
        // Assert.Single fails if StageManager placed no trap, or more than one, on stage 2's first
        // field.
        return Assert.Single(Fields[0].GetComponentsInChildren<NeedleTrapItem>());
    }

    [Fact]
    public void ARacerRunningIntoANeedleTrapGetsTheNeedleStateAndWithoutInputFallsAndThePlayerLoses()
    {
        var trap = StartAtTrap();
        var states = new List<CharacterStateType>();
        Player.CurrentStateType.Subscribe(states.Add);
        // The trap lies left of the lane: steered into it and let go, the racer falls at once; the effect ends with the state.
        Drag(-100, 0.6f);
        RunUntil(() => Player.GetCurrentType() == CharacterStateType.FallDown, 4);
        Assert.Equal(new[] { CharacterStateType.Normal, CharacterStateType.NeedleTrap, CharacterStateType.FallDown }, states);
        // The trap still lists the racer's id after the fall, while the model's trap reference is
        // cleared one step later.
        Assert.True(trap.ExistCharacter(Player.CharacterID));
        Engine.Step();
        Assert.Null(Player.NeedleTrapItem);
        // No assertion follows; the wait for game over, with its 5 s limit, is itself the check.
        RunUntil(() => InGameManager.Instance.CurrentInGameState.Value == InGameState.GameOver, 5);
    }

    [Fact]
    public void ATrapHitsARacerOnceAndOnlyTheRacersItHit()
    {
        var trap = StartAtTrap();
        var (npc, view) = (Racers[1].Model, Racers[0].View);
        // The first hit sets NeedleTrap. After the state is reset to Normal and the racer exits
        // and hits again, the state stays Normal, so a trap catches a racer only once.
        trap.OnHitCharacter(view, Player);
        Assert.Equal(CharacterStateType.NeedleTrap, Player.GetCurrentType());
        Player.SetState(CharacterStateType.Normal);
        trap.OnExitCharacter(view, Player);
        trap.OnHitCharacter(view, Player);
        Assert.Equal(CharacterStateType.Normal, Player.GetCurrentType());
        Assert.True(trap.ExistCharacter(Player.CharacterID));
        // The NPC never touched the trap, so its id is not recorded.
        Assert.False(trap.ExistCharacter(npc.CharacterID));
    }

    [Fact]
    public void AnEffectIsRegisteredOnceAndAnItemWithoutOneDoesNothing()
    {
        StartRace();
        // Registering a SpeedUp effect again throws ArgumentException, because the player already
        // has an effect of that type.
        Assert.Throws<ArgumentException>(() => Player.AddItemEffect(ItemType.SpeedUp, new SpeedUpItemEffect()));
        var item = Fields[0].GetComponentInChildren<SpeedUpItem>();
        var state = Player.GetCurrentType();
        // The player has no effect registered for CallOpponent or Max, so invoking either with the
        // speed-up pad changes neither speed nor state.
        Player.SetInvokeItemEffect(ItemType.CallOpponent, item);
        Player.SetInvokeItemEffect(ItemType.Max, item);
        Engine.RunSeconds(0.5f);
        Assert.False(Player.IsSpeedUp());
        Assert.Equal(state, Player.GetCurrentType());
    }
}
