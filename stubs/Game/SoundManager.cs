// Stand-in for the game's audio system (not the game's code): nothing is heard; each sound that is
// played is recorded with its channel, and the volumes are kept.
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
    public static readonly SoundManager Instance = new SoundManager();

    public float FxVolume = 1f;
    public float MusicVolume = 1f;

    /// <summary>Every sound played, in order, as "Fx:id" or "Gui:id".</summary>
    public readonly List<string> played = new List<string>();
    readonly List<object> playing = new List<object>();

    public SoundChannel PlayFx<T>(T sndId)
    {
        played.Add("Fx:" + sndId);
        playing.Add(sndId);
        return new SoundChannel();
    }

    /// <summary>A sound that follows an object.</summary>
    public SoundChannel PlayFx<T>(T sndId, Transform follow)
    {
        return PlayFx(sndId);
    }

    public void PlayGui<T>(T sndId)
    {
        played.Add("Gui:" + sndId);
    }

    public void StopGui<T>(T sndId)
    {
    }

    public bool IsPlayingFx<T>(T sndId)
    {
        return playing.Contains(sndId);
    }

    public void StopFx<T>(T sndId)
    {
        playing.Remove(sndId);
    }
}

public class SoundChannel
{
    public float Pitch = 1f;
    public void FadeIn(float time) { }
    public void FadeOut(float time) { }
    public void Stop() { }
}
