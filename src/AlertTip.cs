/*
 * Shows a message in a pooled tip label, then hands the tip back to UIManager after showTime
 * seconds (default 2).
 */
using UnityEngine;

/// <summary>
/// 飘字提示，由UIManager的对象池创建和回收
/// </summary>
public interface AlertItem
{
    GameObject gameObject { get; }
    void showTip(string message);
}

/// <summary>
/// 显示一段时间后把自己交还给UIManager的对象池
/// </summary>
public class AlertTip : MonoBehaviour, AlertItem
{
    public UILabel tipLab;
    public float showTime = 2f;

    public void showTip(string message)
    {
        tipLab.text = message;
        // Cancelling first means a reused tip hides showTime after its latest message, not after
        // an earlier one.
        CancelInvoke("HideTip");
        Invoke("HideTip", showTime);
    }

    void HideTip()
    {
        UIManager.instance.HideAlert(this);
    }
}
