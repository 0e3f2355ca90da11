/// <summary>
/// Credits sound ids, a sound category enum, and a parameterless void callback delegate.
/// </summary>
public enum SndIdCredits {
    SND_CREDITS_MUSIC_INTRO,
    SND_CREDITS_MUSIC_LOOP,
    SND_CREDITS_CLICK
}

public enum SndType { MUSIC, FX, UI, SND_FX, SND_MUSIC, SND_FX_OFTEN, SND_GUI, SND_AVATAR }
public delegate void SoundManagerCallback();
