/*
 * Checks game helpers outside the data layer. BaseAnimator plays a state on the frame loop and
 * fires its end and after callbacks once. Chunks and RandomAt split and pick from lists. The
 * AntiCheat wrappers keep arithmetic, comparison and text while storing a scrambled form.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class CoreTests : EngineTest
{
    [Fact]
    public void BaseAnimatorCallsBackWhenTheStateEnds()
    {
        var anim = Add<BaseAnimator>();
        int calls = 0, after = 0;
        anim.AfterEvent = () => after++;
        anim.Play("Run", () => calls++);
        // Half a second is too early for the Run state to end; by 1.1 seconds in total, both
        // callbacks have fired exactly once.
        Engine.RunSeconds(0.5f);
        Assert.Equal(0, calls);
        Engine.RunSeconds(0.6f);
        Assert.Equal(1, calls);
        Assert.Equal(1, after);
        Assert.True(anim.Animator.GetCurrentAnimatorStateInfo(0).IsName("Run"));
    }

    [Fact]
    public void ChunksSplitsAndRandomAtPicks()
    {
        var items = Enumerable.Range(1, 7).ToList();
        // Seven items in threes give chunks of 3, 3 and 1, and the last chunk holds only 7; a size
        // of 0 yields no chunks at all.
        Assert.Equal(new[] { 3, 3, 1 }, items.Chunks(3).Select(c => c.Count()));
        Assert.Equal(new[] { 7 }, items.Chunks(3).Last());
        Assert.Empty(items.Chunks(0));
        Assert.Contains(items.RandomAt(), items);
        Assert.Throws<ArgumentOutOfRangeException>(() => new int[0].RandomAt());
    }

    [Fact]
    public void AntiCheatValuesKeepArithmeticComparisonsAndTextWhileScrambled()
    {
        AntiCheatInt coins = 120;
        coins = coins + 5 - 2;
        Assert.Equal(123, coins.Value);
        Assert.Equal("123", coins.ToString());
        Assert.True((bool)(coins == 123));
        // Reads the private EncryptValue field by reflection, to prove that the stored characters
        // of 123 hold no digit.
        Assert.DoesNotContain(typeof(AntiCheatInt).GetField("EncryptValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(coins) as char[], c => char.IsDigit(c));
        AntiCheatString name = "Ann";
        Assert.Equal("Ann!", (name + "!").Value);
        Assert.True(default(AntiCheatInt).IsNull);
    }

    [Fact]
    public void AntiCheatNullBoolIsNeitherTrueNorFalse()
    {
        var n = AntiCheatBool.Null;
        Assert.False(n ? true : false);
        Assert.False(n.IsTrue || n.IsFalse);
        Assert.False((bool)!n);
        Assert.False((bool)(n & AntiCheatBool.True));
        Assert.False(n.Equals(true) || n.Equals(false));
        Assert.Equal("N/A", n.ToString());
        Assert.True((bool)(AntiCheatBool.True | n));
    }
}
