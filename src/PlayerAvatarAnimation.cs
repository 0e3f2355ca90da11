/*
 * An animation class with no members of its own; all behaviour comes from
 * PlayerAvatarAnimationBase.
 */
using UnityEngine;

public class PlayerAvatarAnimation : PlayerAvatarAnimationBase
{
}
