using System;
using System.IO;
using Shared.Database;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>A test that starts the game as the host does, with the console output kept.</summary>
public abstract class GameTest : DataTest
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        Console.SetOut(Output);
    }

    public override void Dispose()
    {
        Console.SetOut(stdout);
        base.Dispose();
    }

    /// <summary>Boots the game and runs it until the first popup or the title.</summary>
    protected static void Start(float seconds = 2f)
    {
        Engine.Boot(typeof(GRGameManager).Assembly);
        Engine.RunSeconds(seconds);
    }

    /// <summary>Restarts the game on the same data folder, as a second run of the host.</summary>
    protected static void Restart(float seconds = 2f)
    {
        SQLiteHelper.Instance.Close();
        Engine.Reset();
        Start(seconds);
    }

    protected static GameObject Find(string path) => Engine.Find(path);

    protected static void Click(string path) => Find(path).GetComponent<Button>().onClick.Invoke();
}
