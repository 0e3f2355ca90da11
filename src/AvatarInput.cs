/*
 * Holds an avatar's per-frame steering and jump input; subclasses fill the fields through the
 * OnAwake, OnUpdateInput and OnReset hooks, and readers clear the one-shot jump flags with
 * InputProcessed.
 */
using UnityEngine;

/// <summary>
/// 角色输入：左右转向和跳跃，每帧由Avatar读一次，处理完清掉一次性的跳跃
/// </summary>
public class AvatarInput : MonoBehaviour
{
    [HideInInspector]
    public Avatar avatar;

    public float HorizontalRotation;
    public bool Jump;
    public bool JumpDown;

    void Awake()
    {
        avatar = GetComponent<Avatar>();
        OnAwake();
    }

    public virtual void OnAwake()
    {
    }

    public void UpdateInput()
    {
        OnUpdateInput();
    }

    protected virtual void OnUpdateInput()
    {
    }

    /// <summary>
    /// 跳跃只在按下的那一帧有效
    /// </summary>
    public void InputProcessed()
    {
        Jump = false;
        JumpDown = false;
    }

    public void Reset()
    {
        // Unlike InputProcessed, Reset also clears steering.
        HorizontalRotation = 0f;
        Jump = false;
        JumpDown = false;
        OnReset();
    }

    protected virtual void OnReset()
    {
    }
}
