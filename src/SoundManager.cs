using UnityEngine;

/// <summary>
/// The one sound class: plays named clips (printed, as an AudioSource would play them) and obeys
/// the player's sound setting and the mute that ads ask for.
/// </summary>
public class SoundManager : GRSingletonMonoBehaviour<SoundManager>
{
    private bool _isMute;
    private float _volume = 1f;

    public void Play(string clipName)
    {
        if (GameService.Player.Info.EnableSound == false || _isMute)
        {
            return;
        }
        Debug.Log($"[Sound] play {clipName} (volume {_volume})");
    }

    public void SetMuteAudio(bool isMute)
    {
        _isMute = isMute;
    }

    /// <summary>The player's sound volume applies from the game's start on.</summary>
    public void GameStartAudioClipVolumeApply()
    {
        _volume = GameService.Player.Info.SeVolume;
    }

    /// <summary>Stops the looping sound effect; loops only print when they start, so nothing more is playing.</summary>
    public void StopLoopSE()
    {
        Debug.Log("[Sound] stop loop");
    }

    /// <summary>Toggles the player's sound setting (kept in player data); on, clips play again.</summary>
    public OptionResult TrySetOption(Sound option)
    {
        GameService.Player.Info.EnableSound = !GameService.Player.Info.EnableSound;
        GameService.Player.Save();
        return new OptionResult { isOn = GameService.Player.Info.EnableSound };
    }

    /// <summary>Toggles the player's vibration setting (kept in player data), which the vibrator obeys.</summary>
    public OptionResult TrySetOption(Vibe option)
    {
        GameService.Player.Info.EnableVibe = !GameService.Player.Info.EnableVibe;
        GameService.Player.Save();
        return new OptionResult { isOn = GameService.Player.Info.EnableVibe };
    }

    public void StopBgm(bool isFade)
    {
        Debug.Log("[Sound] stop bgm");
    }

    public void PlayBgm(string clipName)
    {
        Play(clipName);
    }
}
