/*
 * Runs a crafting machine screen. Once the open tween ends, it builds four things: a scrolling
 * list of generated winner lines, a looping strip of possible rewards, a ring of required
 * materials, and a record list rebuilt from saved history. The synthesis button spends materials
 * in SynthesisMain, using special fragments for missing ones. StartToRoll then spins the ring
 * inward for rollTime seconds in OnUpdate, and EndFunc draws a weighted reward through GetReward,
 * opens SynthesisRewardView and appends the result to the saved history. IsButtonCanClick is a
 * shared lock: each handler clears it, and SynthesisRewardView's confirm sets it back.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SynthesisMachineView : BaseTweenView
{
    /// <summary>
    /// Set in Awake. SynthesisMachineViewItem and SynthesisRewardView reach this view through it.
    /// </summary>
    public static SynthesisMachineView instance;

    /// <summary>
    /// When true, each GetReward call also runs TestLottery, which logs 100 simulated draws.
    /// </summary>
    public bool isTest = false;
    #region 随机Id

    /// <summary>
    /// Bounds for generated ids, filled by SetRandomIdParameters. GetRandomId needs them set first;
    /// while both are 0 it can only produce "0" padded with zeros.
    /// </summary>
    private int _idMin = 0;
    private int _idMax = 0;

    #endregion

    #region 滚动的列表
    /// <summary>
    /// Sets both the number of labels cloned and the number of distinct words drawn.
    /// DataCenter.dataItemWordList needs at least this many entries, or GetRandomInt logs an error
    /// and leaves trailing indices at 0.
    /// </summary>
    public int luckyWordCount = 10;
    /// <summary>
    /// Built once by GetLuckyShowList and reused after that.
    /// </summary>
    private List<string> luckyShowWordList;

    public string middleWordsInLuckyWord;   //随机出的名字后面紧接着的语言
    public UILabel luckyLablePrefab;
    private List<UILabel> luckyLable;
    /// <summary>
    /// The label held out of queueLuckyLable that will be recycled next. bottomLable is the lowest
    /// label, which the recycled one is placed under.
    /// </summary>
    private UILabel topLable;
    private UILabel bottomLable;
    public float gapForEveryLuckyLable;
    public Transform topPosTrans;

    public Transform luckyParent;
    public float rollLuckySpeed;
    private bool isLuckyPanelCanRoll = false;

    /// <summary>
    /// Labels waiting to be recycled, in top-to-bottom order.
    /// </summary>
    Queue<UILabel> queueLuckyLable = new Queue<UILabel>();
    #endregion

    #region 滚动的战绩
    public Transform recordListParent;
    public GameObject recordPrefab;
    public Transform lastRecordPrefab;
    public float recordGap;
    public Transform originalPoint;

    /// <summary>
    /// Its value, from 0 to 1, scales barLength into the upward offset of the record list in
    /// OnBarChange.
    /// </summary>
    public UISlider bar;

    private string curRecordText = "";
    public string recordTxtFront = "恭喜合成了：";

    /// <summary>
    /// Number of records that fit before scrolling is needed. Each record beyond this adds
    /// recordGap to barLength.
    /// </summary>
    public int fullScreenNeedRecord = 5;
    private int fullScreenRecordTotalCount = 0;

    public float barLength = 0;
    #endregion

    #region 滚动的四个材料
    /// <summary>
    /// Reward entries with a non-zero position, in shuffled order. Each is dequeued and re-enqueued
    /// as it is shown, so the count stays constant.
    /// </summary>
    Queue<DataSynthesisItemsFinish> finishItem;
    DataSynthesisItems[] synthesisItem;

    public float finishItemMoveSpeed = 10;
    /// <summary>
    /// Leftmost strip sprite, the next to wrap around. lastFinishSprite is the rightmost, which it
    /// is placed after.
    /// </summary>
    private UISprite curFinishItemSprite = null;
    private UISprite lastFinishSprite = null;
    private bool isFinishItemCanRoll = false;
    #endregion

    #region 滚动的图标
    public UISprite itemFinishSprite;

    private DataSynthesisItemsFinish curFinishItem;
    public Transform finishItemParent;

    public Transform originalFinishItemPosTrans;
    public Transform finalFinishItemPosTrans;
    public float finishItemGap;
    public UISprite finishItemPrefab;
    private Queue<UISprite> finishItemSpriteQueue;

    public GameObject itemSynthesisItemPrefab;
    public List<GameObject> synthesisItemList = new List<GameObject>();

    public Transform rollParent;
    /// <summary>
    /// Ring radius in local units. ShowSynthesisItem sets speedToMiddle to this divided by
    /// rollTime, so items reach the centre just as the roll ends.
    /// </summary>
    public float halfOfCircleLine;
    public float speedToMiddle;
    public float rollSpeed;
    public float rollTime;
    private float curRollTime = 0;
    private bool isRoll = false;
    #endregion

    #region 滚动中的特效
    public GameObject startRollParticle;
    public ParticleSystem startRollPartilceSysetm;      //开始滚动的特效

    public GameObject endParticle;
    public ParticleSystem endParticleSystem;      //滚动结束的特效
    public float endDelayTime = 1f;

    public UINum specialFragmentNumber;
    #endregion

    #region 幸运值

    public Transform luckyValueParent;
    public UIProgressBar luckyValueBar;
    public UILabel luckyValueLable;
    public string luckyValueLableContent;
    public string luckyValueLableZeroContent;

    public GameObject buyFragmentSpecialButtonInLuckyValue;//幸运值界面的购买碎片按钮
    public UILabel specialFragmentsUseCountLable;
    public string specialFragmentsUseCountTxt = "[00FF00]{0}[-]/[FF00FF]{1}[-]";

    /// <summary>
    /// Special fragments not yet assigned to empty ring slots while the ring is drawn.
    /// SetTempFragments resets it from inventory.
    /// </summary>
    private int finalTempFragments = 10;
    /// <summary>
    /// Set by ShowSynthesisItem when any slot lacks its material. SetLuckyBar reads it to show or
    /// hide the lucky-value panel.
    /// </summary>
    private bool isCanShowLuckyValue = false;
    #endregion

    #region 缺少物品
    /// <summary>
    /// Materials found missing by the latest SynthesisMain call.
    /// </summary>
    public List<DataSynthesisItems> needToFindFragment = new List<DataSynthesisItems>();

    public bool isOpenGiftViewFromRoll = false;    //是否是从滚动后的不够材料查看界面打开的礼包界面
    #endregion

    #region 按钮的点击事件
    private int lastItemId = -1;//上一个一添加的道具ID
    private bool isButtonCanClick = true;
    public bool IsButtonCanClick
    {
        get { return isButtonCanClick; }
        set { isButtonCanClick = value; }
    }
    #endregion

    #region 手指的移动
    
    public float changeHandTime;
    float curHandTime = 0;
    public UISprite handSprite;

    public bool isHandChange = true;
    
    public string upHand;
    public string downHand;

    #endregion

    DataSynthesisVO dataSVO;

    #region 特效挂载图集
    public UIAtlas menuCommonAtlas;    //主界面
    public UIAtlas headIconAtlas;      //头像图集
    public UIAtlas giftAtlas;
    #endregion

    // Use this for initialization
    void Awake()
    {
        // If several instances wake, the last one to run Awake is the one held here.
        instance = this;
    }

    private void Start()
    {
        // Loads the reward and material data first, because the parts built in ShowTweenEnd read
        // finishItem and synthesisItem.
        GetSynthesisData();

        ShowTweenInvoke();

        SetCurSpecialCountOnCorner();
    }

    /// <summary>
    /// The moving parts are built only after the opening animation has finished.
    /// </summary>
    protected override void ShowTweenEnd()
    {
        base.ShowTweenEnd();
        ShowLuckeyLable();
        ShowSynthesisItemFinish();
        ShowSynthesisItem();
        FirstGenerateInGame();
    }

    protected override void HideTweenEnd()
    {
        base.HideTweenEnd();
        // Resets the level view's click state before this view closes itself.
        LevelView.instance.ClickType = LevelViewClickType.None;
        UIManager.CloseView("SynthesisMachineView");
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        // Each helper returns early while its own flag is off, so all four can be called every
        // frame.
        base.OnUpdate();
        RollLuckyPanel();
        OnBarChange();
        RollCircle();
        RollFinishItem();

        // ChangeHand resets this timer through the ref parameter each time it swaps the sprite.
        curHandTime += Time.deltaTime;
        ChangeHand(ref curHandTime);
    }

    public void OnClickClose()
    {
        HideTween();
    }



    #region 获得随机Id和随机滚动、幸运值

    #region 获得随机Id
    /// <summary>
    /// An empty or null uid falls back to a fixed string, so the length is never 0.
    /// </summary>
    public int GetIDLength()
    {
        string uid = AldeniaManager.instance.aldeniaSDK.getUid();
        if (uid == null || uid == "")
        {
            uid = "123456789";
        }
        return uid.Length; ;
    }

    public void SetRandomIdParameters()
    {
        int length = GetIDLength();

        // Makes the range cover exactly the uid's digit count. For example, a length of 6 gives
        // _idMin 100000 and _idMax 1000000, and Random.Range's exclusive upper bound keeps results
        // at six digits.
        _idMin = (int)Mathf.Pow(10, length- 1);
        _idMax = _idMin * 10;
    }

    /// <summary>
    /// Uses the same uid fallback as GetIDLength, so ids are compared at matching lengths.
    /// </summary>
    public string GetRandomId()
    {
        string uid = AldeniaManager.instance.aldeniaSDK.getUid();
        if (uid == null || uid == "")
        {
            uid = "123456789";
        }
        string id;
        while (true)
        {
            id = UnityEngine.Random.Range(_idMin, _idMax).ToString();

            // Left-pads the drawn number with zeros up to the uid length.
            for (int i = id.Length;i < uid.Length; i++)
            {
                id = "0" + id;
            }

            // Draws again whenever the number equals the user's own uid, so that uid never appears
            // in the list.
            if (id == uid)
            {
                continue;
            }
            else
            {
                id = "ID:" + id;
                break;
            }
        }

        return id;
    }

    #endregion

    #region 滚动的步骤
    /// <summary>
    /// Returns the cached list if there is one. Otherwise it sets the id range and builds
    /// luckyWordCount lines, each a random id, then middleWordsInLuckyWord, then a distinct random
    /// word.
    /// </summary>
    private List<string> GetLuckyShowList()
    {
        if (luckyShowWordList != null)
            return luckyShowWordList;

        SetRandomIdParameters();

        luckyShowWordList = new List<string>();
        int needCount = luckyWordCount;
        // Passing Count - 1 as the maximum draws distinct indices from 0 through Count - 1.
        int[] randomNumber = GetRandomInt(needCount, DataCenter.dataItemWordList.Count - 1);
        for (int i = 0; i < randomNumber.Length; i++)
        {
            string curShowWord = GetRandomId() + middleWordsInLuckyWord + DataCenter.dataItemWordList[randomNumber[i]].words;
            luckyShowWordList.Add(curShowWord);
        }
        return luckyShowWordList;
    }

    private void ShowLuckeyLable()
    {
        int i;
        int needCount = luckyWordCount;
        luckyLable = new List<UILabel>();

        for (i = 0; i < luckyWordCount; i++)
        {
            // The first clone keeps the prefab's position. Each later one sits
            // gapForEveryLuckyLable below the previous one, so the labels form a downward column.
            GameObject newgameobj = (GameObject)Instantiate(luckyLablePrefab.gameObject, luckyLablePrefab.transform.position, Quaternion.identity);
            newgameobj.transform.parent = luckyLablePrefab.transform.parent;
            newgameobj.transform.localScale = Vector3.one;
            if (luckyLable.Count != 0)
            {
                newgameobj.transform.localPosition = luckyLable[luckyLable.Count - 1].transform.localPosition - new Vector3(0, gapForEveryLuckyLable, 0);
            }
            luckyLable.Add(newgameobj.GetComponent<UILabel>());
            newgameobj.SetActive(true);
        }

        // Texts are filled and enqueued in column order, so the queue runs from top to bottom.
        for (i = 0; i < needCount; i++)
        {
            luckyLable[i].text = GetLuckyShowList()[i];
            queueLuckyLable.Enqueue(luckyLable[i]);
        }

        // The top label is held out of the queue. The last clone is the bottom, where recycled
        // labels are appended.
        topLable = queueLuckyLable.Dequeue();
        bottomLable = luckyLable[needCount - 1];
        isLuckyPanelCanRoll = true;
    }

    private void RollLuckyPanel()
    {
        if (!isLuckyPanelCanRoll)
            return;

        // Moves the whole column upward. Each label keeps its local offset inside luckyParent.
        luckyParent.localPosition += rollLuckySpeed * UnityEngine.Time.deltaTime * Vector3.up;

        // Compared in world space against the topPosTrans marker. Only one label is recycled per
        // frame, so the column moves at most one gap per frame without labels lagging behind.
        if (topLable.transform.position.y >= topPosTrans.position.y)
        {
            ChangeTopLable();
        }

    }

    /// <summary>
    /// Moves the top label just under the bottom one and makes it the new bottom. For example, with
    /// a gap of 30 and the bottom at y -270, the label moves to y -300. The next label in the queue
    /// becomes the top.
    /// </summary>
    private void ChangeTopLable()
    {
        topLable.transform.localPosition = bottomLable.transform.localPosition - new Vector3(0, gapForEveryLuckyLable, 0);
        bottomLable = topLable;
        queueLuckyLable.Enqueue(topLable);
        topLable = queueLuckyLable.Dequeue();
    }
    #endregion

    #region 滚动的战绩列表
    /// <summary>
    /// Builds the prefix, the item's word, "×" and the count, then creates the record at once.
    /// </summary>
    private void SetRecordText(int _itemId, int _count)
    {
        string recordText = recordTxtFront + DataCenter.GetItemWord(_itemId) + "×" + _count;
        curRecordText = recordText;

        GenerateRecord();
    }

    private string GetCurRecordText()
    {
        return curRecordText;
    }

    private void GenerateRecord()
    {
        // Each record is placed relative to lastRecordPrefab, which is then set to the new record,
        // so records chain downward one recordGap apart.
        GameObject go = Instantiate(recordPrefab) as GameObject;
        go.transform.parent = recordListParent;
        go.transform.localScale = Vector3.one;
        // Copies the previous record's world position first, then shifts it down in local units.
        go.transform.position = lastRecordPrefab.position;
        go.transform.localPosition -= new Vector3(0, recordGap, 0);

        lastRecordPrefab = go.transform;
        go.GetComponent<UILabel>().text = GetCurRecordText();
        go.SetActive(true);
        fullScreenRecordTotalCount++;
        // For example, with fullScreenNeedRecord 5 and recordGap 40, the 7th record brings
        // barLength to 80. SetBar then moves the bar to 1, the newest end.
        if (fullScreenRecordTotalCount > fullScreenNeedRecord)
        {
            barLength += recordGap;
            SetBar();
        }
    }
    #endregion

    #region bar
    private void SetBar()
    {
        // Setting the value to 1 makes OnBarChange apply the full barLength offset on the next
        // frame.
        bar. value = 1;
        bar.gameObject.SetActive(true);
    }

    private void OnBarChange()
    {
        // For example, barLength 80 at bar value 0.5 lifts the list 40 units above originalPoint.
        // This runs every frame, so dragging the bar scrolls the list.
        recordListParent.localPosition = originalPoint.localPosition + new Vector3(0, barLength * bar.value, 0);
    }
    #endregion

    void FirstGenerateInGame()
    {
        // The saved history uses the form id_count,id_count. Splitting on both separators gives
        // alternating id and count strings, for example "3_2,5_1" becomes 3,2,5,1 and makes two
        // records. An empty history splits into one element, and 1 / 2 gives no records.
        string[] everyItem = UILocalData.synthesisItemList.Split(new char[] { '_', ',' });
        int totalCount = everyItem.Length / 2;
        for (int i = 0; i < totalCount; i++)
        {
            SetRecordText(int.Parse(everyItem[i * 2]), int.Parse(everyItem[i * 2 + 1]));
        }
    }

    #endregion

    #region 滚动和抽奖
    private void GetSynthesisData()
    {
        dataSVO = DataCenter.GetSynthesisList();
        finishItem = new Queue<DataSynthesisItemsFinish>();
        // Drawing as many distinct indices as there are entries shuffles the whole reward list.
        // Entries with position 0 are then left out of the strip.
        int[] randomNumber = GetRandomInt(dataSVO.GetFinishItems().Length, dataSVO.GetFinishItems().Length - 1);
        for (int i = 0; i < randomNumber.Length; i++)
        {
            if (dataSVO.GetFinishItems()[randomNumber[i]].position != 0)
                finishItem.Enqueue(dataSVO.GetFinishItems()[randomNumber[i]]);
        }

        synthesisItem = new DataSynthesisItems[dataSVO.GetSynthesisItems().Length];
        for (int i = 0; i < synthesisItem.Length; i++)
        {
            synthesisItem[i] = dataSVO.GetSynthesisItems()[i];
        }

        // Takes the current special fragment count before the first ring is drawn.
        SetTempFragments();
    }

    #region 滚动的材料
    private void ShowSynthesisItemFinish()
    {
        finishItemSpriteQueue = new Queue<UISprite>();
        UISprite curShowSprite = null;
        int i = 0;
        // The dequeue and re-enqueue keep finishItem.Count fixed. So the loop makes one sprite per
        // entry and leaves the queue in its original order.
        while (i < finishItem.Count)
        {
            GameObject go = (GameObject)Instantiate(finishItemPrefab.gameObject);
            go.transform.parent = finishItemParent;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            if (i == 0)
            {
                // The first sprite starts at the origin marker. Each later one sits finishItemGap
                // to the right of the previous one.
                go.transform.position = originalFinishItemPosTrans.position;
                curShowSprite = go.GetComponent<UISprite>();
                curFinishItem = finishItem.Dequeue();
                finishItem.Enqueue(curFinishItem);
                GetItemSpriteName(curShowSprite, curFinishItem.spriteName, curFinishItem.atlas);
                finishItemSpriteQueue.Enqueue(curShowSprite);
            }
            else
            {
                go.transform.localPosition = curShowSprite.transform.localPosition + Vector3.right * finishItemGap;
                curShowSprite = go.GetComponent<UISprite>();
                curFinishItem = finishItem.Dequeue();
                finishItem.Enqueue(curFinishItem);
                GetItemSpriteName(curShowSprite, curFinishItem.spriteName, curFinishItem.atlas);
                finishItemSpriteQueue.Enqueue(curShowSprite);
            }
            i++;
        }
        // The last sprite created is the rightmost. The first dequeued is the leftmost, the first
        // to wrap around.
        lastFinishSprite = curShowSprite;
        curFinishItemSprite = finishItemSpriteQueue.Dequeue();
        isFinishItemCanRoll = true;
    }

    public void ShowSynthesisItem()
    {
        // Clears the previous ring, since EndFunc rebuilds it after every roll.
        while (synthesisItemList.Count > 0)
        {
            Destroy(synthesisItemList[0]);
            synthesisItemList.RemoveAt(0);
        }

        int itemCount = synthesisItem.Length;
        float eachAngle = 360f / itemCount;
        speedToMiddle = halfOfCircleLine / rollTime;
        isCanShowLuckyValue = false;

        for (int i = 0; i < itemCount; i++)
        {
            GameObject go = Instantiate(itemSynthesisItemPrefab) as GameObject;
            go.transform.parent = rollParent;
            go.transform.localScale = Vector3.one;
            // Spreads items evenly around the circle. For example, 4 items give 90 degrees each,
            // placed at 90, 180, 270 and 360 degrees, since the angle uses i + 1.
            go.transform.localPosition = new Vector3(halfOfCircleLine * Mathf.Cos(eachAngle * (i + 1) * Mathf.Deg2Rad), halfOfCircleLine * Mathf.Sin(eachAngle * (i + 1) * Mathf.Deg2Rad), 0);
            SynthesisMachineViewItem ringItem = go.GetComponent<SynthesisMachineViewItem>();
            GetItemSpriteName(ringItem.itemSprite, synthesisItem[i].spriteName, synthesisItem[i].atlas);
            // Owned materials show their count over 1. Missing ones take a special fragment while
            // finalTempFragments lasts, showing the fragment sprite and decreasing the counter.
            // Once that runs out, slots show 0/1 and an add button.
            if (DataItemCenter.GetItemCount(synthesisItem[i].itemId) > 0)
            {
                ringItem.itemCountLable.text = DataItemCenter.GetItemCount(synthesisItem[i].itemId) + "/" + 1;
                ringItem.ShowButton(false);
            }
            else if (finalTempFragments > 0)
            {
                ringItem.itemSprite.spriteName = DataItemCenter.GetItem(DataItemID.fragmentSpecial).spriteName;
                ringItem.itemCountLable.text = "[00FF00]" + DataItemCenter.GetItemCount(DataItemID.fragmentSpecial) + "[-]/" + 1;
                finalTempFragments--;
                isCanShowLuckyValue = true;
                ringItem.ShowButton(false);
            }
            else
            {
                ringItem.itemCountLable.text = 0 + "/" + 1;
                isCanShowLuckyValue = true;
                ringItem.ShowButton(true);
            }
            ringItem.item = synthesisItem[i];
            synthesisItemList.Add(go);
            go.SetActive(true);

        }
        SetLuckyBar();
    }

    /// <summary>
    /// Scrolls the strip left. When the leftmost sprite passes the final marker in world x, it is
    /// moved after the rightmost one, so the strip loops without end.
    /// </summary>
    private void RollFinishItem()
    {
        if (!isFinishItemCanRoll)
            return;
        finishItemParent.position -= Vector3.right * finishItemMoveSpeed * UnityEngine.Time.deltaTime;
        if (curFinishItemSprite.transform.position.x <= finalFinishItemPosTrans.position.x)
        {
            curFinishItemSprite.transform.localPosition = lastFinishSprite.transform.localPosition + Vector3.right * finishItemGap;
            lastFinishSprite = curFinishItemSprite;
            finishItemSpriteQueue.Enqueue(lastFinishSprite);
            curFinishItemSprite = finishItemSpriteQueue.Dequeue();
        }
    }

    private void HideFinishItem()
    {
        finishItemParent.gameObject.SetActive(false);
    }

    private void ShowFinishItem()
    {
        finishItemParent.gameObject.SetActive(true);
    }

    private void StartToRoll()
    {
        // Ignores calls while a roll is already running. Count labels are hidden for the duration
        // of the spin.
        if (isRoll) return;
        for (int i = 0; i < synthesisItemList.Count; i++)
        {
            synthesisItemList[i].GetComponent<SynthesisMachineViewItem>().itemCountLable.gameObject.SetActive(false);
        }
        isRoll = true;
        ShowRollParticle(true);
    }

    public void ShowRollParticle(bool _isActive)
    {
        startRollParticle.SetActive(_isActive);
        // Simulate(0, true) resets the system before Play, so each call starts the effect from the
        // beginning.
        startRollPartilceSysetm.Simulate(0, true);
        startRollPartilceSysetm.Play(true);
    }

    private void RollCircle()
    {
        if (!isRoll) return;
        for (int i = 0; i < synthesisItemList.Count; i++)
        {
            // Orbits each item about the z axis at rollSpeed degrees per second. It then pulls the
            // item toward the centre at speedToMiddle.
            synthesisItemList[i].transform.RotateAround(rollParent.position, Vector3.forward, rollSpeed * UnityEngine.Time.deltaTime);
            Vector3 heading = Vector3.Normalize(synthesisItemList[i].transform.localPosition);
            synthesisItemList[i].transform.localPosition -= heading * speedToMiddle *UnityEngine.Time.deltaTime;
        }

        curRollTime += UnityEngine.Time.deltaTime;
        // Once the accumulated time reaches rollTime, the roll stops, the timer resets, and the
        // end sequence starts.
        if (rollTime <= curRollTime)
        {
            isRoll = false;
            curRollTime = 0;
            EndOfRoll();
        }
    }

    private void EndOfRoll()
    {
        ShowEndParticle(true);
        // Invoked by method name, so renaming EndFunc would silently stop the end sequence.
        Invoke("EndFunc", endDelayTime);
    }

    public void EndFunc()
    {
        ShowEndParticle(false);
        // Re-reads the fragment count before rebuilding the ring, because SynthesisMain has
        // already spent materials and fragments.
        SetTempFragments();
        ShowSynthesisItem();
        GameObject go = UIManager.OpenView("SynthesisRewardView","SynthesisMachineView");
        // GetReward adds the drawn item to inventory and remembers it as the last reward before it
        // is displayed and logged.
        int finishIndex = GetReward();
        SynthesisRewardView curSynthesisRewardView = go.GetComponent<SynthesisRewardView>();
        GetItemSpriteName(curSynthesisRewardView.rewardSprite, dataSVO.GetFinishItems()[finishIndex].spriteName, dataSVO.GetFinishItems()[finishIndex].atlas);
        curSynthesisRewardView.rewardCountLable.text = "×" + dataSVO.GetFinishItems()[finishIndex].count;
        SetRecordText(dataSVO.GetFinishItems()[finishIndex].itemId, dataSVO.GetFinishItems()[finishIndex].count);
        string curFinishItem = dataSVO.GetFinishItems()[finishIndex].itemId + "_" + dataSVO.GetFinishItems()[finishIndex].count;
        // A comma is added only when history already exists, which keeps the id_count,id_count
        // form that FirstGenerateInGame parses. The click lock stays cleared here;
        // SynthesisRewardView's confirm button restores it.
        if (UILocalData.synthesisItemList != "")
            UILocalData.synthesisItemList += "," + curFinishItem;
        else
            UILocalData.synthesisItemList = curFinishItem;
        ShowFinishItem();
    }

    public void ShowEndParticle(bool _isActive)
    {
        endParticle.SetActive(_isActive);
        endParticleSystem.Simulate(0, true);
        endParticleSystem.Play(true);
    }

    public void SetTempFragments()
    {
        finalTempFragments = DataItemCenter.GetItemCount(DataItemID.fragmentSpecial);
    }

    public void SetCurSpecialCountOnCorner()
    {
        // Updates the corner counter to show the current inventory of special fragments.
        specialFragmentNumber.SetValue(DataItemCenter.GetItemCount(DataItemID.fragmentSpecial));
    }

    public void SetLuckyBar()
    {
        //判断是否直接触发抽取
        if (!isCanShowLuckyValue)
        {
            luckyValueParent.gameObject.SetActive(false);
            return;
        }
        luckyValueParent.gameObject.SetActive(true);
        // numberOfSteps is the material count + 1, so the bar snaps to whole slots from 0 through
        // full.
        luckyValueBar.numberOfSteps = synthesisItem.Length + 1;
        // Inventory minus unassigned fragments gives the number of fragments placed into ring
        // slots. For example, 4 materials with 2 slots filled by fragments gives a bar value of
        // 0.5 and the text 50/100. With 1 of 3, integer division gives 33.
        int useCount = DataItemCenter.GetItemCount(DataItemID.fragmentSpecial) - finalTempFragments;
        luckyValueBar.value = (float)useCount/(float)synthesisItem.Length;
        specialFragmentsUseCountLable.text = string.Format(specialFragmentsUseCountTxt, useCount * 100 / synthesisItem.Length, 100);
        if (luckyValueBar.value == 1)
        {
            buyFragmentSpecialButtonInLuckyValue.SetActive(false);
        }
        else
        {
            buyFragmentSpecialButtonInLuckyValue.SetActive(true);
        }
        SetLuckyLable(useCount);
    }

    public void SetLuckyLable(int _useCount)
    {
        // Zero used fragments get their own text. Otherwise the template receives "×" plus the
        // count and the bar percentage.
        if (_useCount == 0)
        {
            luckyValueLable.text = luckyValueLableZeroContent;
        }
        else
        {
            luckyValueLable.text = string.Format(luckyValueLableContent, "×" + _useCount, luckyValueBar.value * 100);
        }
       
    }

    public void FindFragment(DataSynthesisItems _item)
    {
        // Takes the click lock before opening the finder for this one material.
        if (!IsButtonCanClick) return;
        IsButtonCanClick = false;
        UIManager.OpenView("FindFragmentView","SynthesisMachineView");
        FindFragmentView.instance.InitFind(_item);
    }

    private bool SynthesisMain()
    {
        if (synthesisItem == null) return false;
        needToFindFragment.Clear();
        int lackItemCount = 0;
        // Counts materials with none in inventory.
        for (int i = 0; i < synthesisItem.Length; i++)
        {
            if (DataItemCenter.GetItemCount(synthesisItem[i].itemId) <= 0)
            {
                needToFindFragment.Add(synthesisItem[i]);
                lackItemCount++;
            }
        }
        //缺少的碎片为0个
        if (lackItemCount == 0)
        {
            for (int i = 0; i < synthesisItem.Length; i++)
            {
                DataItemCenter.UseItem(synthesisItem[i].itemId, 1);
            }
            return true;
        }
        else if(DataItemCenter.GetItemCount(DataItemID.fragmentSpecial) >= lackItemCount)
        {
            // Spends one of each owned material and one special fragment per missing material. For
            // example, with 4 materials, 2 owned and 2 fragments, it uses 2 materials and 2
            // fragments.
            for (int i = 0; i < synthesisItem.Length; i++)
            {
                if(DataItemCenter.GetItemCount(synthesisItem[i].itemId) > 0)
                DataItemCenter.UseItem(synthesisItem[i].itemId, 1);
            }
            DataItemCenter.UseItem(DataItemID.fragmentSpecial, lackItemCount);
            return true;
        }
        else
        {
            // The lock is set back to true first, because OnClickFindFragmentView returns at once
            // while it is cleared. That call then clears it again.
            IsButtonCanClick = true;
            isOpenGiftViewFromRoll = true;
            OnClickFindFragmentView();
            return false;
        }
    }
    #endregion

    /// <summary>
    /// Scores each eligible entry as probability times a roll from 1 to 99, and the highest score
    /// wins, with ties keeping the earlier entry. For example, probabilities 10 and 30 with rolls
    /// 50 and 20 score 500 and 600, so the second entry wins. The previous reward is skipped
    /// whenever there is more than one entry.
    /// </summary>
    private int GetReward()
    {
        int bestScore = 0;
        int index = 0;
        bool isFirstSearch = true;
        for (int i = 0; i < dataSVO.GetFinishItems().Length; i++)
        {
            if (dataSVO.GetFinishItems()[i].itemId == UILocalData.synthesisLastItem && dataSVO.GetFinishItems().Length > 1)
                continue;
            else if (isFirstSearch)
            {
                isFirstSearch = false;
                bestScore = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                index = i;
                continue;
            }
            int score = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
            if (score > bestScore)
            {
                bestScore = score;
                index = i;
            }
        }

        // A result of 0 triggers a second pass over every entry but the previous reward. With
        // isFirstSearch already false, that pass goes on from the current maximum.
        if (index == 0)
        {
            for (int i = 0; i < dataSVO.GetFinishItems().Length; i++)
            {
                if (dataSVO.GetFinishItems()[i].itemId == UILocalData.synthesisLastItem && dataSVO.GetFinishItems().Length > 1)
                    continue;
                else if (isFirstSearch)
                {
                    isFirstSearch = false;
                    bestScore = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                    index = i;
                    continue;
                }
                int score = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                if (score > bestScore)
                {
                    bestScore = score;
                    index = i;
                }
            }
        }

        if (isTest)
            TestLottery();


        // Stored so the next draw skips this item.
        UILocalData.synthesisLastItem = dataSVO.GetFinishItems()[index].itemId;
        DataItemCenter.AddItemCount(dataSVO.GetFinishItems()[index].itemId, dataSVO.GetFinishItems()[index].count);
        return index;
    }

    /// <summary>
    /// Runs 100 draws with the same rule and the same last-reward exclusion, without granting
    /// items. It tallies each id_count pair and logs the item name, count and number of times
    /// drawn. Entries whose itemId is 2 also log their score details.
    /// </summary>
    private void TestLottery()
    {
        int[,] itemsHave = new int[100, 2];
        for (int j = 0; j < 100; j++)
        {
            int bestScore = 0;
            int finishIndex = 0;
            bool isFirstSearch = true;
            for (int i = 0; i < dataSVO.GetFinishItems().Length; i++)
            {
                if (dataSVO.GetFinishItems()[i].itemId == UILocalData.synthesisLastItem&& dataSVO.GetFinishItems().Length > 1)
                    continue;
                else if (isFirstSearch)
                {
                    isFirstSearch = false;
                    bestScore = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                    if (dataSVO.GetFinishItems()[i].itemId == 2)
                    {
                        Debug.LogWarning(dataSVO.GetFinishItems()[i].count + "____" + bestScore + "____" + dataSVO.GetFinishItems()[i].probability+"____" + bestScore / dataSVO.GetFinishItems()[i].probability);
                    }
                    finishIndex = i;
                    continue;
                }
                int score = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                if (dataSVO.GetFinishItems()[i].itemId == 2)
                {
                    Debug.LogWarning(dataSVO.GetFinishItems()[i].count + "____" + score + "____" + dataSVO.GetFinishItems()[i].probability+"____" + score / dataSVO.GetFinishItems()[i].probability);
                }
                if(score > bestScore)
                {
                    finishIndex = i;
                    bestScore = score;
                }
            }

            if (finishIndex == 0)
            {
                for (int i = 0; i < dataSVO.GetFinishItems().Length; i++)
                {
                    if (dataSVO.GetFinishItems()[i].itemId == UILocalData.synthesisLastItem && dataSVO.GetFinishItems().Length > 1)
                        continue;
                    else if (isFirstSearch)
                    {
                        isFirstSearch = false;
                        bestScore = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                        if (dataSVO.GetFinishItems()[i].itemId == 2)
                        {
                            Debug.LogWarning(dataSVO.GetFinishItems()[i].count + "____" + bestScore + "____" + dataSVO.GetFinishItems()[i].probability + "____" + bestScore / dataSVO.GetFinishItems()[i].probability);
                        }
                        finishIndex = i;
                        continue;
                    }
                    int score = GetLotteryId(dataSVO.GetFinishItems()[i].probability);
                    if (dataSVO.GetFinishItems()[i].itemId == 2)
                    {
                        Debug.LogWarning(dataSVO.GetFinishItems()[i].count + "____" + score + "____" + dataSVO.GetFinishItems()[i].probability + "____" + score / dataSVO.GetFinishItems()[i].probability);
                    }
                    if (score > bestScore)
                    {
                        finishIndex = i;
                        bestScore = score;
                    }
                }
            }

            itemsHave[j, 0] = dataSVO.GetFinishItems()[finishIndex].itemId;
            itemsHave[j, 1] = dataSVO.GetFinishItems()[finishIndex].count;
        }

        string[] result = new string[100];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = "" + itemsHave[i, 0] + "_" + itemsHave[i, 1];
        }
        Dictionary<string, int> drawCounts = new Dictionary<string, int>();
        for (int i = 0; i < result.Length; i++)
        {
            if (drawCounts.ContainsKey(result[i]))
            {
                drawCounts[result[i]]++;
            }
            else
            {
                drawCounts.Add(result[i], 1);
            }
        }

        foreach(string key in drawCounts.Keys)
        {
            string[] parts = key.Split(new char[] {'_' });
            int itemId = int.Parse(parts[0]);
            int count = int.Parse(parts[1]);
            Debug.LogWarning(DataItemCenter.GetItem(itemId).name + "___" + count + "          " + drawCounts[key]);
        }
    }
    #endregion

    #region 按钮事件
    protected override void OnBack()
    {
        base.OnBack();
        // Back navigation goes through OnClickReturn, so it respects the click lock.
        OnClickReturn();
    }
    public void OnClickReturn()
    {
        if (!IsButtonCanClick) return;
        IsButtonCanClick = false;
        HideTween();
    }

    public void OnClickSynthesis()
    {
        if (!IsButtonCanClick)
        {

            return;
        }
        IsButtonCanClick = false;
        AldeniaManager.instance.logSender.SendPageLog(false, "制造界面", "制造按钮","");
        // On failure, SynthesisMain has already opened the fragment finder. On success the lock
        // stays cleared until the reward view is confirmed.
        if (!SynthesisMain())
        {
            return;
        }
        // Hides the pointing hand once a synthesis starts.
        isHandChange = false;
        SetCurSpecialCountOnCorner();
        StartToRoll();
        HideFinishItem();
        PortMgr.portSound.PlayFx(SndIdMenu.CHOU);
    }

    public void OnClickSpecialFragmentView()
    {
        if (!IsButtonCanClick) return;
        IsButtonCanClick = false;
        UIManager.OpenView("GetSpecialFragmentView","SynthesisMachineView");
    }

    public void OnClickFindFragmentView()
    {
        if (!IsButtonCanClick) return;
        IsButtonCanClick = false;
        UIManager.OpenView("FindFragmentView","SynthesisMachineView");
        FindFragmentView.instance.InitFind(null);
    }
    #endregion

    #region 手指移动
    /// <summary>
    /// While enabled, swaps the hand between upHand and downHand every changeHandTime seconds.
    /// While disabled, it hides the hand's parent.
    /// </summary>
    private void ChangeHand(ref float _curTime)
    {
        if (!isHandChange)
        {
            handSprite.transform.parent.gameObject.SetActive(false);
            return;
        }
        else
        {
            handSprite.transform.parent.gameObject.SetActive(true);
            if (_curTime < changeHandTime)
            {
                return;
            }

            if (handSprite.spriteName == upHand)
            {
                handSprite.spriteName = downHand;
            }
            else
            {
                handSprite.spriteName = upHand;
            }
            _curTime = 0;
        }
    }
    #endregion

    /// <summary>
    /// Draws _needCount distinct values from _minInt to _maxInt by picking and removing random
    /// entries from a pool. If the pool runs out, Random.Range(0, 0) returns 0, indexing the empty
    /// list throws, and the loop logs and stops, leaving the rest of the array at 0.
    /// </summary>
    private int[] GetRandomInt(int _needCount,int _maxInt,int _minInt = 0)
    {
        int[] resultArray = new int[_needCount];
        int needCount = _maxInt - _minInt + 1;
        List<int> remainNumber = new List<int>();
        for (int i = _minInt; i <= _maxInt; i++)
        {
            remainNumber.Add(i);
        }
        int curNeedCount = 0;
        for (int i = 0; curNeedCount < _needCount; i++)
        {
            int pick = UnityEngine.Random.Range(0, remainNumber.Count);
            try
            {
                resultArray[i] = remainNumber[pick];
                curNeedCount++;
            }
            catch (Exception)
            {
                Debug.LogError("输入的数据过少");
                break;
            }
            remainNumber.RemoveAt(pick);
        }
        return resultArray;
    }

    private int GetLotteryId(int _probability)//控制所获得物品的概率
    {
        // The integer Random.Range excludes its maximum, so roll is 1 to 99. A probability of 0
        // always scores 0.
        int roll = UnityEngine.Random.Range(1, 100);
        return _probability * roll;
    }

    /// <summary>
    /// Maps atlas names to the serialized atlases. Unknown names give null.
    /// </summary>
    private UIAtlas GetAtlas(string _atlasName)
    {
        switch (_atlasName)
        {
            case "MenuCommon":
                return menuCommonAtlas;
            case "headIcon":
                return headIconAtlas;
            case "menuGiftAltas":
                return giftAtlas;
            default:
                return null;
        }
    }

    /// <summary>
    /// Assigns both the atlas, looked up by name, and the sprite name to the given sprite.
    /// </summary>
    public void GetItemSpriteName(UISprite _uiSprite, string _spriteName, string _atlasName)
    {
        ShowIcon(_uiSprite, _spriteName, _atlasName);
    }

    private void ShowIcon(UISprite itemSprite, string _spriteName, string _atlasName)
    {
        ShowIconFunc(itemSprite, GetAtlas(_atlasName), _spriteName);
    }

    private void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas, string itemSpriteName)
    {
        itemSprite.atlas = itemAtlas;
        itemSprite.spriteName = itemSpriteName;
    }
}
