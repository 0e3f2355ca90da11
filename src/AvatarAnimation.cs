/*
 * Drives the avatar's Animator. Initialize must run first, because it caches the Avatar on the
 * same GameObject and its flags, attributes and physics, which the other methods read. The dead
 * state is kept in two places, isDead and the Animator's "dead" bool, and they always change
 * together. The empty virtual hooks let subclasses add per-frame, versus and reset behaviour.
 */
using UnityEngine;

/// <summary>
/// 角色动画：根据状态和速度设置Animator的参数，播放一次性的动画
/// </summary>
public class AvatarAnimation : MonoBehaviour
{
    [HideInInspector] public Avatar avatar;
    [HideInInspector] public AvatarFlags avatarFlags;
    [HideInInspector] public AvatarAttributes attributes;
    [HideInInspector] public AvatarPhysics avatarPhysics;
    public Animator avatarAnimator;
    [HideInInspector] public Transform avatarGameObjectTransform;

    /// <summary>
    /// Always mirrors the Animator's "dead" bool, because only EnterDeadState and ExitDeadState
    /// write it.
    /// </summary>
    protected bool isDead;

    public virtual void Initialize()
    {
        avatar = GetComponent<Avatar>();
        avatarFlags = avatar.flags;
        attributes = avatar.attributes;
        avatarPhysics = avatar.physics;
        avatarGameObjectTransform = avatar.avatarGameObject.transform;
        if (avatarAnimator == null)
        {
            // An Animator assigned in the inspector is kept. Otherwise the one on avatarGameObject
            // is used, or one is added.
            avatarAnimator = avatar.avatarGameObject.GetComponent<Animator>() ?? avatar.avatarGameObject.AddComponent<Animator>();
        }
    }

    public virtual void UpdateAnimation()
    {
    }

    public void PlayAnim(string animName)
    {
        avatarAnimator.Play(animName);
    }

    public void EnterDeadState()
    {
        isDead = true;
        avatarAnimator.SetBool("dead", true);
    }

    public void ExitDeadState()
    {
        isDead = false;
        avatarAnimator.SetBool("dead", false);
    }

    public virtual bool IsHitWallAnimationFinished()
    {
        // With hitWallGapTime 1, the hit-wall animation counts as finished once the current action
        // has run for 1.0 s.
        return avatar.avatarStateMachine.GetCurrentActionTime() >= attributes.hitWallGapTime;
    }

    public virtual void SetVersusStartMovie()
    {
    }

    public virtual void SetVersusEndStop()
    {
    }

    public void Reset(bool newGame, bool newLife)
    {
        // The dead state is always cleared before the subclass OnReset runs, for any mix of
        // newGame and newLife.
        ExitDeadState();
        OnReset(newGame, newLife);
    }

    protected virtual void OnReset(bool newGame, bool newLife)
    {
    }
}
