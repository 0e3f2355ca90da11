/*
 * Acts as a game-wide controller that persists across scene loads. Awake registers the static
 * instance, initializes DataCenter and DataItemCenter, runs DailyLogin.Receive, subscribes to
 * ItemCountChangeEvent and loads a sensitive-word list from a text asset. IsSensitiveWord checks
 * input against that list. OnItemCountChanged grants a one-time reward when item 803 reaches a
 * count of 1, 2 or 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataController : MonoBehaviour
{
    public static DataController instance;
    public TextAsset mSensitiveWords;

    /// <summary>
    /// VIP等级1,2,3获得的奖励
    /// </summary>
    public int vip0RewardId = 1109;
    public int vip1RewardId = 965;
    public int vip2RewardId = 101;
   
    #region 相关的变量
    /// <summary>
    /// One entry per line of mSensitiveWords; a blank line, such as one after a trailing newline,
    /// becomes an empty-string entry.
    /// </summary>
    private List<string> mSensitiveKeys = new List<string>();
    #endregion
    void Awake()
    {
        instance = this;
        DataCenter.Init();
        DataItemCenter.Init();
        DailyLogin.Receive();
        DontDestroyOnLoad(this.gameObject);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChanged);

        string sensitiveWords = mSensitiveWords.ToString();
        // Stripping carriage returns before splitting on '\n' keeps CRLF files from leaving '\r'
        // on every key, so "a\r\nb" yields "a" and "b".
        sensitiveWords = sensitiveWords.Replace("\r", "");
        string[] sensitivekeys = sensitiveWords.Split('\n');
        for (int i = 0, len = sensitivekeys.Length; i < len; i++)
        {
            mSensitiveKeys.Add(sensitivekeys[i]);
        }
    }
    void OnDestroy()
    {
        // Unsubscribing keeps the dispatcher from calling into this destroyed component.
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChanged);
    }

    //  过滤是否含有敏感字符
    public bool IsSensitiveWord(string word)
    {
        // Whole-string, case-sensitive equality, not a substring search: with key "bad", "bad"
        // matches but "badword" does not.
        foreach (string key in mSensitiveKeys)
        {
            if (word.Equals(key))
            {
                return true;
            }
        }
        return false;
    }

    //  计数改变观察者
    private void OnItemCountChanged(object sender, GameEvent evt)
    {
        // The cast assumes only ItemCountChangeEvent instances arrive under this event name.
        ItemCountChangeEvent itemEvent = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(itemEvent.itemId);
        if ((int)itemEvent.itemId == 803)
        {
            int rewardId = -1;
            // Count 1 maps to vip0RewardId, 2 to vip1RewardId, 3 to vip2RewardId; any other count
            // leaves -1, so nothing is granted.
            switch (item.Count)
            {
                case 1:
                    rewardId = vip0RewardId;
                    break;
                case 2:
                    rewardId = vip1RewardId;
                    break;
                case 3:
                    rewardId = vip2RewardId;
                    break;
            }

            if (rewardId > 0)
            {
                Item rewardItem = ItemManager.instance.GetItem(rewardId);
                // Granting only when the reward is not already held stops repeated count events
                // from adding duplicates.
                if (rewardItem.Count <= 0)
                {
                    ItemManager.instance.AddItem(rewardId, 1);
                    // The alert appears after a one-second delay through the coroutine, while the
                    // item is added at once.
                    StartCoroutine(ShowAleartTipWait("恭喜获得" + rewardItem.name + "x1", 1f));
                }
            }
        }
    }

    private IEnumerator ShowAleartTipWait(string tip, float time)
    {
        yield return new WaitForSeconds(time);
        UIManager.instance.ShowAlertTip(tip);
    }

    public bool isPure
    {
        get { return GameDataManager.getCurrentChannel() == GameChannel.PURE; }
    }
}
