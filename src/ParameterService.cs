using Shared.Database.Game;
using System.Linq;
using UnityEngine;

public class ParameterService
{
    /// <summary>The frame number, which debug logs show.</summary>
    public int FrameCount => Time.frameCount;

    /// <summary>Game time at the last pause, and the game time spent paused so far.</summary>
    public float PausedAt { get; private set; }
    public float PausedTime { get; private set; }

    public void Pause(float time)
    {
        PausedAt = time;
    }

    public void Resume(float time)
    {
        PausedTime += time - PausedAt;
    }

    public float GetParam(string key)
    {
        // The first row with a matching key wins; later duplicates are ignored.
        var param = GameService.Database.Parameter.Values.FirstOrDefault(e => e.Keyword == key);

        if(param == null)
        {
            // An unknown key yields 0, which cannot be told apart from a stored 0.
            return 0;
        }
        return param.Number;
    }
}
