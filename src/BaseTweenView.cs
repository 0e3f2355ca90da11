/*
 * Base for full-screen views that play configured show and hide tween lists. SetTweenViewInit sets
 * the panel depth, picks the show delay for the view it came from, stacks the child panels above
 * it and rewinds the show tweens. ShowTweenInvoke then starts those tweens after the delay.
 * HideTween plays the hide tweens and calls HideTweenEnd after hideTweenDuration, which subclasses
 * override to close themselves.
 */
using UnityEngine;

[System.Serializable]
public class BaseTweenTweenVO
{
    public UITweener uiTween;
    public float delayTime = 0;
    /// <summary>
    /// The default of -1 skips the entry, because SetTweenPlay only plays entries with a duration
    /// above zero.
    /// </summary>
    public float duration = -1;
    public bool isForward = true;
   
}

[System.Serializable]
public class BaseTweenViewShowDelayVO
{
    public string fromView;
    public float delayTime;
}

/// <summary>
/// BaseTween主要针对全屏界面
/// </summary>
public class BaseTweenView : BaseUIView 
{
    /// <summary>
    /// Zero or less makes ShowTweenEnd run at once, inside the same call.
    /// </summary>
    public float showTweenDuration = 0;
    public float hideTweenDuration = 1f;
    public BaseTweenTweenVO[] showTweenList;
    public BaseTweenTweenVO[] hideTweenList;
    public BaseTweenViewShowDelayVO[] showDelayList;
    private float showDelayTime = 0;
    UIPanel selfPanel;

    public UIPanel[] panelList;

    protected bool isShowEnd = false;
    protected bool isHideStart = false;


    public void SetTweenViewInit(int depthVal, string viewName)
    {
        // Clearing isBack lets OnClickBack fire again after the view is reopened.
        isBack = false;
        selfPanel = GetComponent<UIPanel>();
        selfPanel.depth = depthVal;
        showDelayTime = 0;
        // The loop does not break, so when several entries have the same fromView the last one
        // wins. With no match the delay stays 0. Example: an entry {MenuView, 0.5} with viewName
        // "MenuView" gives a 0.5 second delay.
        for (int i = 0; i < showDelayList.Length; ++i)
        {
            if (showDelayList[i].fromView.Equals(viewName))
            {
                showDelayTime = showDelayList[i].delayTime;
            }
        }

        InitPanel();

        for (int i = 0; i < showTweenList.Length; ++i)
        {
            var vo = showTweenList[i];

            if (vo.uiTween != null)
            {
                vo.uiTween.ResetToBeginning();
            }
        }
    }

    void InitPanel()
    {
        int depth = GetComponent<UIPanel>().depth;

        for (int i = 0; i < panelList.Length; i++)
        {
            // Example: view depth 10 with three panels gives child depths 11, 12 and 13.
            panelList[i].depth = depth + i + 1;
        }
    }


    protected virtual void ShowTweenInvoke()
    {
        if (showDelayTime > 0)
        {
            // Invoke finds the method by its name string, so renaming ShowTweenStart or
            // HideTweenEnd breaks the delayed call.
            Invoke("ShowTweenStart", showDelayTime);
        }
        else
        {
            ShowTweenStart();
        }
    }

    protected virtual void ShowTweenStart()
    {
        for (int i = 0; i < showTweenList.Length; ++i)
        {
            SetTweenPlay(showTweenList[i]);
        }

        if (showTweenDuration > 0)
        {
            Invoke("ShowTweenEnd", showTweenDuration);
        }
        else
        {
            ShowTweenEnd();
        }
    }

    protected virtual void ShowTweenEnd()
    {
        isShowEnd = true;
    }

    protected virtual void HideTween()
    {
        isHideStart = true;

        for (int i = 0; i < hideTweenList.Length; ++i)
        {
            SetTweenPlay(hideTweenList[i]);
        }

        if (hideTweenDuration > 0)
        {
            Invoke("HideTweenEnd", hideTweenDuration);
        }
        else
        {
            HideTweenEnd();
        }
    }

    protected virtual void HideTweenEnd()
    {
    }

    /// <summary>
    /// Overwrites the tweener's own duration and delay with the entry's values, then plays it
    /// forward or in reverse.
    /// </summary>
    void SetTweenPlay(BaseTweenTweenVO vo)
    {
        if (vo.uiTween != null && vo.duration > 0)
        {
            vo.uiTween.duration = vo.duration;
            vo.uiTween.delay = vo.delayTime;

            if (vo.isForward)
            {
                vo.uiTween.PlayForward();
            }
            else
            {
                vo.uiTween.PlayReverse();
            }
        }
    }
}
