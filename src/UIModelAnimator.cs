/*
 * Finds the Animator in this object or its children on first request and caches it.
 */
using UnityEngine;

/// <summary>
/// 界面上的3D模型，提供模型的动画控制器
/// </summary>
public class UIModelAnimator : MonoBehaviour
{
    public Animator ani;

    public Animator GetAni()
    {
        if (ani == null)
        {
            ani = GetComponentInChildren<Animator>();
        }
        return ani;
    }
}
