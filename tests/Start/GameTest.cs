using System;
using System.Collections.Generic;
using System.IO;
using Shared.Database;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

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
    protected const string Home = "InGame/_view/_homePanel";

    protected static List<CharacterPresenter> Racers => CharacterManager.Instance.CharacterList;
    protected static List<Field> Fields => StageManager.Instance.FieldList;

    /// <summary>A first launch through the consent popups to the home panel over stage 1.</summary>
    protected static void FirstLaunch()
    {
        Start(3);
        Find("ConfirmationOfTermsPopup(Clone)/_agreeAllToggle").GetComponent<Toggle>().isOn = true;
        Engine.RunSeconds(1);
        Click("GDPRConfigPopup(Clone)/_closeBtn");
        Engine.RunSeconds(8);
    }

    /// <summary>A first launch, then a name typed and start pressed.</summary>
    protected static void StartRace()
    {
        FirstLaunch();
        NameAndStart();
    }

    /// <summary>
    /// A first launch through the consent popups, the player's stage order set as clearing the stages
    /// before it would, a second run of the game on it, then a name and start.
    /// </summary>
    protected static void StartRace(int stageNum)
    {
        FirstLaunch();
        GameService.Player.Info.CurrentStageNum = stageNum;
        GameService.Player.Save();
        Restart(7);
        NameAndStart();
    }

    /// <summary>A name typed as the host's `type` does, then start pressed.</summary>
    protected static void NameAndStart()
    {
        var name = Find(Home + "/_nameInputField").GetComponent<InputField>();
        name.text = "Bob";
        name.onEndEdit.Invoke("Bob");
        Click(Home + "/_startBtn");
    }

    /// <summary>A joystick drag from its centre by (x, y) for the seconds given, then its release.</summary>
    protected static void Drag(float x, float seconds, float y = 0)
    {
        var stick = Find("InGameManager/_joyStick").GetComponent<Joystick>();
        stick.OnPointerDown(new PointerEventData { position = new Vector2(x, y) });
        Engine.RunSeconds(seconds);
        stick.OnPointerUp(new PointerEventData());
    }

    /// <summary>Runs until done, and returns the seconds it took.</summary>
    protected static float RunUntil(Func<bool> done, float seconds)
    {
        var i = 0;
        for (; i < seconds * 60 && !done(); i++) Engine.Step();
        Assert.True(done());
        return i / 60f;
    }

    protected static string Text(string path) => Find(path).GetComponent<Text>().text;

    /// <summary>A press as the host's `click` makes it: a button that cannot be pressed ignores it.</summary>
    protected static void Press(string path)
    {
        var button = Find(path).GetComponent<Button>();
        if (button.IsInteractable()) button.onClick.Invoke();
    }
}
