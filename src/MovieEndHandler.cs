/*
 * The animation-event path and the skip path both only set isMovieEnd, which subclasses can read
 * or extend.
 */
using UnityEngine;

/// <summary>
/// 主菜单动画结束时的处理：动画事件调用MovieEnd，跳过动画时调用GotoStop
/// </summary>
public class MovieEndHandler : MonoBehaviour
{
    protected bool isMovieEnd;

    protected virtual void MovieEnd()
    {
        isMovieEnd = true;
    }

    public virtual void GotoStop()
    {
        isMovieEnd = true;
    }
}
