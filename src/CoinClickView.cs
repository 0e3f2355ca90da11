/*
 * Tap-the-chest mini event. After barDelyTime a time bar drains over barDurationTime, and each tap
 * meanwhile spawns a coin burst, spins the chest and counts the tap. When the bar empties, the tap
 * count goes to BackBomUIInterface, the chest and the hint finger are hidden and a reward object
 * spawns at the chest. After coinAniTime the victory view removes its chest and this view closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinClickView : BaseTweenView {
    public const string Name = "CoinClickView";
    public UISprite timebar;//时间进度条
    public float barDelyTime;//开始出现进度条前的时间
    public float barDurationTime;//进度条完成的时间
    float startTime;
    bool isBarRun = false;
    public GameObject coinPrefab;//飞溅金币预制件
    public GameObject finger;//触摸提示手指
    float boxClickTime;//点击时记录的时间
    public UITweener boxRota;//宝箱转动
    public float boxRotateTime;//宝箱转动持续时间
    public GameObject coinReward;//金币奖励界面
    public float coinAniTime;//显示奖励界面到消失的时间
    int clickCount = 0;

    protected override void OnUpdate()
    {
        if (isBarRun)
        {
            // Example: barDurationTime 5 with 2 seconds elapsed gives a fill of 0.6. isBarRun is
            // cleared in the frame the bar runs out, so ShowCoinAni starts only once.
            timebar.fillAmount = 1 - (Time.time - startTime) / barDurationTime;//进度条逐渐变短
            if (Time.time - startTime >= barDurationTime)
            {
                //进度条到最短后运行下面步骤
                isBarRun = false;
                StartCoroutine("ShowCoinAni");
            }
        }
        // Checked every frame. Each tap resets boxClickTime, so quick taps keep the chest
        // spinning.
        if (Time.time - boxClickTime > boxRotateTime)//转动结束关闭转动
        {
            boxRota.enabled = false;
        }
    }
    void OnEnable()
    {
        StartCoroutine("DelayPlay");
        // The tap count starts again at zero each time the view is enabled.
        clickCount = 0;
    }

    /// <summary>
    /// 游戏开始一定时间后进入活动界面（等待游戏开始动画运行完）
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayPlay()
    {
        yield return new WaitForSeconds(barDelyTime);
        isBarRun = true;
        startTime = Time.time;
    }

    /// <summary>
    /// 进度条走到头之后进行的动作
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowCoinAni()
    {
        // Must be set before the reward object is instantiated, because CoinRewardItem reads
        // ClickCount in its OnEnable.
        BackBomUIInterface.instance.ClickCount = clickCount;
        boxRota.gameObject.SetActive(false);
        finger.SetActive(false);
        //生成奖励界面
        var rewardObj = (GameObject)Instantiate(coinReward, boxRota.transform.position, Quaternion.identity);
        // Parenting under this view and resetting the scale keeps the spawned UI object at unit
        // scale.
        rewardObj.transform.parent = transform;
        rewardObj.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(coinAniTime);

        //在奖励界面之后进行的动作
        EndVictoryView.instance.BoxRemove();
        UIManager.CloseView(Name);
    }

    /// <summary>
    /// 宝箱被点击后的动作，飞溅金币
    /// </summary>
    public void BoxClick()
    {
        if (finger.activeSelf)
        {
            finger.SetActive(false);
        }
        //生成金币
        var coinsObj = (GameObject)Instantiate(coinPrefab, transform.position, Quaternion.identity);
        coinsObj.transform.parent = transform;
        coinsObj.transform.localScale = Vector3.one;
        boxRota.enabled = true;//旋转宝箱
        boxClickTime = Time.time;//记录点击时间
        clickCount++;//计算点击次数
    }
}
