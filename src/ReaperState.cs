/// <summary>
/// Five reaper states; NearPlayer is zero and the default for unset fields.
/// </summary>
public enum ReaperState
{
    NearPlayer,
    NearPlayerWaiting,
    HitPlayer,
    HitPlayerSuccess,
    HitPlayerMiss
}
