/*
 * Leaves per-frame animation updates empty and restarts the Sliding clip after every base reset.
 */
using UnityEngine;

public class PlebsAvatarAnimation : AvatarAnimation
{
    public override void Initialize()
    {
        base.Initialize();
    }

    public override void UpdateAnimation()
    {
    }

    protected override void OnReset(bool newGame, bool newLife)
    {
        base.OnReset(newGame, newLife);
        PlayAnim("Sliding");
    }
}
