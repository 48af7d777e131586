using System.Collections;
using System.Threading;
using Shared.Database;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>A test on its own database in the fresh data folder.</summary>
public abstract class DataTest : EngineTest
{
    class Runner : MonoBehaviour { }

    /// <summary>Runs the coroutine on the frame loop until it ends, for at most about five seconds.</summary>
    protected static void Play(IEnumerator routine)
    {
        var done = false;
        IEnumerator Wrap()
        {
            yield return routine;
            done = true;
        }
        Add<Runner>().StartCoroutine(Wrap());
        for (var i = 0; i < 500 && !done; i++)
        {
            Engine.Step();
            Thread.Sleep(10);
        }
        Assert.True(done);
    }
}
