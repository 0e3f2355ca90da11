/*
 * Integral shop screen with exchange slots filled from DataCenter.dataIntegralExchangeList, an
 * integral lottery, a looping strip of showcase icons, a recurring random winner notice, and coin,
 * diamond and integral counters. Start fills the slots, builds and starts the showcase strip
 * (loading data if it is still null), schedules the first notice and sets the counters, which then
 * refresh on each ItemCountChangeEvent. The public isButtonCanClick flag gates every button here
 * and in PvPShopViewItem, and a successful draw leaves it false until PvPRewardView.OnClickSure
 * restores it. UILocalData.isFirstIntegralLottery holds the last prize index: at -1 the next draw
 * is a weighted random pick, and after that draws walk through the prize list in order.
 */
using UnityEngine;

/** 积分商城界面*/
public class PvPShopView : BaseTweenView
{
    /// <summary>
    /// PvPShopViewItem and PvPRewardView reach the shared isButtonCanClick flag through this.
    /// </summary>
    public static PvPShopView instance;
    //防止连续点击
    [HideInInspector]
    public bool isButtonCanClick = true;

    //没有抽奖成功时提示
    public string notEnoughIntegral = "积分不足!";

    //----------------------抽奖展示--------------------------------
    private GameObject[] showData;//展示的数据
    public GameObject showItemPrefab;//展示的首项
    /// <summary>
    /// Local-space vertical step between neighbouring showcase icons, used both when building the
    /// strip and when moving an icon back to its top.
    /// </summary>
    public float showItemGap; //展示奖励的Item移动间隔
    public Transform showItemParent;//展示奖励的item
    public Transform transOriginalForShowItem;//展示奖励的item
    /// <summary>
    /// An icon whose world y reaches this marker's y is moved back to the top of the strip.
    /// </summary>
    public Transform transFinalForShowItem;//展示奖励的item
    /// <summary>
    /// Units per second that the strip's parent moves down.
    /// </summary>
    public float speedForShowItem;//展示奖励的item的速度
    public bool isMoveShowItem = false;//是否开始滑动
    //end

    private bool isFirstPick = true;//是否第一次获取
    //---------------积分商城
    public PvPShopViewItem[] items;//商品列表
    /// <summary>
    /// Used only when data is still null, to load it through DataCenter.GetIntegralLotteryItem.
    /// </summary>
    public int lotteryId;//抽奖ShopID
    public DataIntegralLottery data;//抽奖Shop数据
    /// <summary>
    /// Integral deducted per draw; OnClickLottery refuses the draw when the player holds less than
    /// this.
    /// </summary>
    public int lotteryNeedIntegralCount = 288;//积分抽奖需要的积分
    ///-------------------

    //---------------新添加背景V显示
    public UIAtlas menuCommonAtlas = null;
    public UIAtlas headIconAtlas = null;
    public UIAtlas giftAtlas = null;


    //用于只调用一次
    private bool canShowVLable = false;

    public UILabel vNameLable;

    //--end
    public GameObject vLableObj;//显示抽中的奖励
    public TweenPosition nameLableTWP;
    //格式
    public string VTxt;

    /// <summary>
    /// Float Random.Range includes both bounds, so with 1 and 5 the delay falls anywhere from 1 to
    /// 5 seconds.
    /// </summary>
    public float minRVtime = 1f,
            maxRVtime = 5f;            //展示时间的上下限制

    //抽取前置条件-移动
    public UINum coinNum;
    public UINum diamondNum;
    public UINum integralNum;

    void Awake()
    {
        instance = this;

        // The handler has defaults for both parameters, so Start can also call it directly;
        // OnDestroy removes it again.
        GameEventDispatcher.addListener("ItemCountChangeEvent", new OnGameEvent(SetCurData));
	}

    void Start()
    {
        //初始姿态
        RefreshPanel();
        // Loads data if needed; the winner notices scheduled next read their item names from it.
        GetShowData();
        //抽奖跳动值
        SetCanShowVLable();
        //个人信息
        SetCurData();

    }

    /// <summary>
    /// 注销事件
    /// </summary>
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", new OnGameEvent(SetCurData));
    }

	protected override void OnUpdate()
	{
		base.OnUpdate ();

		// Scrolls the showcase strip each frame once GetShowData has started it.
		ShowItemMove();
	}

    #region  //------------------展示数据------------------------------
    /// <summary>
    /// Builds one icon per show item, the first at the start marker's world position and each next
    /// one showItemGap above the previous in local space, so showData runs bottom to top; then
    /// starts the scroll.
    /// </summary>
    private void GetShowData()
    {
        if (data == null)
            data = DataCenter.GetIntegralLotteryItem(lotteryId);

        int curShowItemNum = data.GetShowItem().Length;
        showData = new GameObject[curShowItemNum];

        for (int i = 0; i < curShowItemNum; i++)
        {
            // An empty placeholder that is destroyed and replaced by the instantiated icon a few
            // lines below.
            showData[i] = new GameObject();

            DataIntegralLotteryShowItem showItemData = new DataIntegralLotteryShowItem();
            showItemData = data.GetShowItem()[i];

            //克隆item给下面赋值
            GameObject showItem = (GameObject)Instantiate(showItemPrefab);
            //Icon改变
            GetItemSpriteName(showItem.GetComponent<UISprite>(), showItemData.spriteName, showItemData.atlas);
            // 替换前先销毁占位的空物体
            Destroy(showData[i]);
            showData[i] = showItem;

            // Parented before positioning, so the local offsets set below move with the scrolling
            // parent.
            showItem.transform.parent = showItemParent;
            //设置尺寸
            showItem.transform.localScale = Vector3.one;
            showItem.SetActive(true);
            if (i == 0)
            {
                showItem.transform.position = transOriginalForShowItem.position;
            }
            else
            {
                showItem.transform.localPosition = showData[i - 1].transform.localPosition + Vector3.up * showItemGap;
            }
        }
        isMoveShowItem = true;

    }

    /// <summary>
    /// 直接展示移动这个父物体。
    /// </summary>
    private void ShowItemMove()
    {
        // GetShowData sets this flag after building showData, so the loop below never runs before
        // showData exists.
        if (!isMoveShowItem) return;

        // Moves the whole strip down while the icons keep their local offsets.
        showItemParent.localPosition -= Vector3.up * speedForShowItem * Time.deltaTime;

        // Whenever the entry at i is at or below the end marker, the first entry is taken off, the
        // others shift forward one place, and it is put showItemGap above the current last entry,
        // keeping showData ordered bottom to top. i is then decremented so the entry that moved
        // into slot i is checked again in the same frame.
        for (int i = 0; i < showData.Length; i++)
        {
            //超过易见范围
            if (showData[i].transform.position.y <= transFinalForShowItem.transform.position.y)
            {
                //main
                GameObject passedItem = showData[0];
                //移动所有的数据向前
                for (int j = 1; j < showData.Length; j++)
                {
                    showData[j - 1] = showData[j];
                }
                //移动到最后，并做下一个集合
                passedItem.transform.localPosition = showData[showData.Length - 1].transform.localPosition + Vector3.up * showItemGap;
                showData[(showData.Length - 1)] = passedItem;
                i--;
            }
        }
    }
    #endregion
    //-------------------end


    #region //--------------------抽奖-----------------------
    private int LotteryFunc(DataIntegralLottery _data)
    {
        //判断是否是第一次抽取
        if (UILocalData.isFirstIntegralLottery == -1)
        {
            //记录返回
            int bestIndex = 0;
            //测试所有数据的概率直接判断是否全出现哪一项
            int bestScore = 0;
            //更改数据状态
            for (int i = 0; i < _data.GetItems().Length; i++)
            {
                // Each item scores its probability times a roll of 1..99, and the highest score
                // wins, with ties keeping the earlier index. On this instance's first draw
                // bestScore is seeded from item 0; otherwise it starts at 0 and item 0 competes in
                // the loop. Example: probabilities 10 and 30 with rolls 50 and 20 score 500 and
                // 600, so index 1 wins.
                if (isFirstPick)
                {
                    isFirstPick = false;
                    bestScore = GetLotteryId(_data.GetItems()[0].probability);
                    bestIndex = i; continue;
                }
                int score = GetLotteryId(_data.GetItems()[i].probability);
                //大于记录值
                if (score > bestScore)
                {
                    bestScore = score;
                    bestIndex = i;
                }
            }
            // The winning index is stored so that later draws continue from it.
            UILocalData.isFirstIntegralLottery = bestIndex;

            return UILocalData.isFirstIntegralLottery;
        }
        else
        {
            // After the first draw the index advances by one and wraps: with 5 prizes a stored 4
            // becomes 5, which is not below 5, so 0 is returned.
            UILocalData.isFirstIntegralLottery = UILocalData.isFirstIntegralLottery + 1;

            if (UILocalData.isFirstIntegralLottery < _data.GetItems().Length)
                return UILocalData.isFirstIntegralLottery;
            else
            {
                UILocalData.isFirstIntegralLottery = 0;
                return UILocalData.isFirstIntegralLottery;
            }

        }

    }

    private int GetLotteryId(int _probability)
    {
        // Integer Random.Range excludes the upper bound, so roll is 1..99.
        int roll = UnityEngine.Random.Range(1, 100);
        return _probability * roll;
    }
    #endregion
    //--------------end


    #region 界面刷新
    //刷新界面
    private void RefreshPanel()
    {
        // Slot i shows exchange entry i, so dataIntegralExchangeList needs at least as many
        // entries as there are slots.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].RefreshItem(
                DataCenter.dataIntegralExchangeList[i].itemId,
                DataCenter.dataIntegralExchangeList[i].count);
        }

    }



    #endregion

    /// <summary>
    /// 抽奖按钮
    /// </summary>
    public void OnClickLottery()
    {
        if (!isButtonCanClick)
        {
            return;
        }
        // On failure the flag is restored at once; on success it stays false until PvPRewardView's
        // confirm button resets it.
        isButtonCanClick = false;

        //检测是否可以抽取
        if (DataItemCenter.GetItemCount(DataItemID.integral) < lotteryNeedIntegralCount)
        {
            UIManager.instance.ShowAlertTip(notEnoughIntegral);
            isButtonCanClick = true;
            return;
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "积分商场界面", "抽奖按钮", "");
        //判断data中是否存在Data
        if (data == null)
            data = DataCenter.GetIntegralLotteryItem(lotteryId);
        //数据处理
        DataItemCenter.UseItem(DataItemID.integral, lotteryNeedIntegralCount);
        // Integral is deducted before the draw, and the prize is credited from the drawn entry's
        // item id and count.
        int lotteryResult = LotteryFunc(data);
        int id = data.GetItems()[lotteryResult].itemId;
        int count = data.GetItems()[lotteryResult].count;
        // A char plus a string concatenates, giving text such as ×5.
        string countText = '×' + count.ToString();
        DataItemCenter.AddItemCount(id, count);
        //打开对话框(显示抽中的奖励)
        GameObject rewardViewObj = UIManager.OpenView("PvPRewardView", "PvPShopView");
        PvPRewardView rewardView = rewardViewObj.GetComponent<PvPRewardView>();
        rewardView.rewardCountLable.text = countText;
        //设置更换Icon
        GetItemSpriteName(rewardView.rewardSprite, data.GetItems()[lotteryResult].spriteName, data.GetItems()[lotteryResult].atlas);
    }

    protected override void OnBack()
    {
        base.OnBack();
        // Goes through the guarded handler, so back does nothing while another action holds the
        // flag.
        OnClickReturn();
    }

    //返回到开始界面
    public void OnClickReturn()
    {
        if (!isButtonCanClick)
        {
            return;
        }
        // The flag is left false because this view closes right after opening PvPStartView.
        isButtonCanClick = false;
        UIManager.OpenView("PvPStartView", "PvPShopView");
        UIManager.CloseView("PvPShopView");
    }

    /// <summary>
    /// Editor context-menu action that adds 100000 integral.
    /// </summary>
    [ContextMenu("增加积分")]
    public void OnClickGetIntegral()
    {
        DataItemCenter.AddItemCount(DataItemID.integral, 100000);
    }

    //----------------设置图标
    //根据获取的表中字段来设置
    public void GetItemSpriteName(UISprite _uiSprite, string _spriteName, string _atlasName)
    {
        ShowIcon(_uiSprite, _spriteName, _atlasName);
    }

    //设置图标的数据
    private void ShowIcon(UISprite itemSprite, string _spriteName, string _atlasName)
    {
        ShowIconFunc(itemSprite, GetAtlas(_atlasName), _spriteName);
    }

    //真正设置图标的数据
    private void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas, string itemSpriteName)
    {
        itemSprite.atlas = itemAtlas;
        itemSprite.spriteName = itemSpriteName;
    }

    //通过字符串获取图集
    private UIAtlas GetAtlas(string _atlasName)
    {
        // Maps the table's atlas field to an inspector atlas; any other name gives null, which
        // ShowIconFunc then assigns to the sprite.
        switch (_atlasName)
        {
            case "MenuCommon":
                return this.menuCommonAtlas;
            case "headIcon":
                return this.headIconAtlas;
            case "menuGiftAltas":
                return this.giftAtlas;
            default:
                //安全考虑
                return null;
        }
    }
    //----------------


    //-------------------------------抽奖后面的数据展示(界面一打开就随机展示)-----------------------

    //具体参数解释
    //vNameLable 玩家的名字
    //nameLableTWP Tweenposition，显示的动态参数设置
    //vLableObj 放该动态显示东西的对象，启动为false，需要的时候激活
    //minRVTime 和 maxRVTime 动态展示出来的最大时间和最小时间，防止每次激活动态显示都是相同的时间

    #region 数据

    //根据已经存在变量和判断是否添加过来设置看能否设置标志变量
    private void SetCanShowVLable()
    {
        // Only the first call schedules a notice; later calls return, so Start cannot start a
        // second cycle.
        if (canShowVLable) return;

        canShowVLable = true;
        ReadyToShowLable();
    }
    //激活预备好的时间开启动态显示
    private void StartToShowVLable()
    {
        if (!canShowVLable) return;//没有确定好，则返回

        // Shows the holder, writes a new random line and replays the tween; CloseVLable hides it
        // and schedules the next one.
        vLableObj.SetActive(true);

        ShowVName();
        ShowVTw();

    }
    //展示动态参数
    private void ShowVTw()
    {
        // Reset first so that each notice replays the tween from its start.
        nameLableTWP.ResetToBeginning();
        nameLableTWP.PlayForward();
    }

    //展示用户名字的方法
    private void ShowVName()
    {
        // Integer Range excludes 9999, so the number is 1000..9998; VTxt receives it as {0} and a
        // random show item's name as {1}.
        int number = UnityEngine.Random.Range(1000, 9999);

        vNameLable.text = string.Format(VTxt, number, DataItemCenter.GetItem(data.GetShowItem()[UnityEngine.Random.Range(0, data.GetShowItem().Length)].itemId).name);

    }
    //关闭方法
    public void CloseVLable()
    {
        vLableObj.SetActive(false);
        // Completes the cycle: after hiding, ReadyToShowLable waits a random delay and calls
        // StartToShowVLable by name through Invoke, so renaming that method stops the notices.
        ReadyToShowLable();
    }
    //预备好下一次显示
    public void ReadyToShowLable()
    {
        //准备好时间与时间轴结合
        float time = UnityEngine.Random.Range(minRVtime, maxRVtime);

        //设定好显示时间
        Invoke("StartToShowVLable", time);

    }

    #endregion

    //-------------------------------------------抽奖后面的数据展示=======最终
    public void OnClickOpenShop()
    {
        if (!isButtonCanClick)
        {
            return;
        }
        isButtonCanClick = false;
        UIManager.OpenView("ShopView", "PvPStartView");
    }
    
    //刷新当前物品界面，监视的事件
    private void SetCurData(object sender = null, GameEvent evt = null)
    {
        // Refreshes all three counters whenever any item count changes.
        coinNum.SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
        diamondNum.SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
        integralNum.SetValue(DataItemCenter.GetItemCount(DataItemID.integral));
    }
}

/// <summary>
/// One exchange slot that shows the item's 3D model, name, quality badge and integral price, and
/// exchanges integral for one copy of the item while its button is enabled.
/// </summary>
public class PvPShopViewItem : MonoBehaviour
{
    //需要点击的对象
    public Transform roleModelTrans;
    public Transform snowboardModelTrans;
    public Transform weaponModelTrans;
    //当前三种不同模型的步长，宽度，和远近参数
    public float roleModelScaleSize = 0;
    public float roleModelForwardDistance = 0f;

    public float snowboardModelScaleSize = 0f;
    public float snowboardModelForwardDistance = 0f;

    public float weaponModelScale = 0f;
    public float weaponModelForwardDistance = 0f;

    //服务器id
    public int itemId;
    /*积分*/
    public int intergralCount;
    //该模型Ani的资源名
    private string modelAniName = "";

    //积分不足提示
    public string intergralIsNotEnough = "积分不足!";
    //兑换成功提示
    public string intergralIsEnough = "恭喜获得{0}×1";

    //-----对象
    public UISprite levelSprite;//品质Icon
    public UILabel nameLable;//名字
    public UILabel integralLable;//积分

    public GameObject buttonInfomationAllowed;
    public GameObject buttonInfomationForbidden;
    //按钮互动的开关
    public BoxCollider buttonCollider;
    //按钮显示图片
    public UIButton buyButton;
    //按钮背景图片
    public UISprite buttonBackground;
    //按钮开关变化背景
    public string nameOfButtonForbidden;//用于财过期改变的背景
    public string nameOfButtonAllowed;//用于按钮未过期时候的值

    //检测获取的数据对应的模型id
    private void CheckModelIcon(int _itemId)
    {
        //角色设置
        if (DataItemCenter.CheckItemTag(_itemId, "avatar"))
        {
            // Tags are tried in the order avatar, snowboard, weapon, and an item with none of them
            // gets no model. modelAniName is set before ModelPlayAni, which plays it.
            DataRoleVO data = DataCenter.GetDataRole(_itemId);
            modelAniName = data.UIAniDefault;
            // Role models use SetIconModelTrans's default type 1; snowboards pass 2 and weapons
            // pass 0.
            Transform curModelTransform = SetIconModelTrans(CreatIconModel(data.prefab));
            ModelPlayAni(curModelTransform.gameObject);
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "snowboard"))
        {
            DataSnowboardVO data = DataCenter.GetDataSnowboard(_itemId);
            modelAniName = data.UIAniDefault;
            Transform curModelTransform = SetIconModelTrans(CreatIconModel(data.prefab), 2);
            ModelPlayAni(curModelTransform.gameObject);
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "weapon"))
        {
            DataWeaponVO data = DataCenter.GetDataWeapon(_itemId);
            modelAniName = data.UIAniDefault;
            Transform curModelTransform = SetIconModelTrans(CreatIconModel(data.prefab), 0);
            ModelPlayAni(curModelTransform.gameObject);
        }
    }
    private GameObject CreatIconModel(string _prefabName)
    {
        // Loads from a Resources folder path under UI/, so each prefab named in the table must
        // exist at that path.
        GameObject DataModel = (GameObject)Resources.Load("UI/" + _prefabName);
        return (GameObject)GameObject.Instantiate(DataModel);
    }

    /// <summary>
    /// 设置模型的相关数据
    /// </summary>
    /// <param name="_model">Model.</param>
    /// modelType ： 0.武器，1.角色，2.滑板
    private Transform SetIconModelTrans(GameObject _model, int modelType = 1)
    {
        // Parents the model under the anchor for its type and applies that type's scale and
        // forward offset; any type other than 1 or 2 is treated as a weapon.
        Transform IconModelTrans = _model.transform;
        if (modelType == 1)
        {
            IconModelTrans.parent = roleModelTrans;
            IconModelTrans.localScale = Vector3.one * roleModelScaleSize;
            IconModelTrans.localPosition = Vector3.zero + Vector3.forward * roleModelForwardDistance;
        }
        else if (modelType == 2)
        {
            IconModelTrans.parent = snowboardModelTrans;
            IconModelTrans.localScale = Vector3.one * snowboardModelScaleSize;
            IconModelTrans.localPosition = Vector3.zero + Vector3.forward * snowboardModelForwardDistance;
        }
        else
        {
            IconModelTrans.parent = weaponModelTrans;
            IconModelTrans.localScale = Vector3.one * weaponModelScale;
            IconModelTrans.localPosition = Vector3.zero + Vector3.forward * weaponModelForwardDistance;
        }

        return IconModelTrans;
    }
    //播放对应的动作
    private void ModelPlayAni(GameObject _model)
    {
        // Enables the animation component if it is off, then plays the clip named by modelAniName.
        if (_model.GetComponent<UIModelAnimator>().GetAni().enabled == false)
            _model.GetComponent<UIModelAnimator>().GetAni().enabled = true;

        _model.GetComponent<UIModelAnimator>().GetAni().Play(modelAniName, 0, 0f);
    }
    //刷新界面,通过中不得界面控制器调用
    public void RefreshItem(int _id, int _intergralCount)
    {
        //赋值
        this.itemId = _id;
        // itemId must be set before the model, the button and the labels read it.
        this.intergralCount = _intergralCount;
        //调整模型获取
        CheckModelIcon(itemId);
        //按钮调整
        RefreshButton();
        //界面信息
        SetInfoOfItem();
    }

    //设置可交互及可显示模式
    public void RefreshButton()
    {
        // An id of 0 leaves the button exactly as it was.
        if (itemId == 0) return;

        //拥有该货物
        if (DataItemCenter.GetItemCount(itemId) > 0)
        {
            // Already owned: the forbidden look is shown and the collider disabled, so the item
            // cannot be exchanged twice.
            buttonInfomationForbidden.SetActive(true);
            buttonInfomationAllowed.SetActive(false);
            //更改按钮背景
            buttonBackground.spriteName = nameOfButtonForbidden;
            buyButton.normalSprite = nameOfButtonForbidden;

            //关闭开关
            buttonCollider.enabled = false;
            integralLable.text = intergralCount.ToString();

        }
        else
        {
            buttonInfomationForbidden.SetActive(false);
            buttonInfomationAllowed.SetActive(true);
            //改变信息中的东西
            integralLable.text = intergralCount.ToString();
            //更改按钮背景
            buttonBackground.spriteName = nameOfButtonAllowed;
            buyButton.normalSprite = nameOfButtonAllowed;

            //打开开关
            buttonCollider.enabled = true;
        }
    }

    public void SetInfoOfItem()
    {
        Item item = DataItemCenter.GetItem(itemId);

        // Quality 1 to 4 maps to the badge sprites ending in C, B, A and S; any other quality
        // leaves the previous badge.
        nameLable.text = item.name;
        //品质对应
        switch (item.quality)
        {
            case 1: 
                levelSprite.spriteName = "sj-C"; 
                break;
            case 2:
                levelSprite.spriteName = "sj-B";
                break;
            case 3:
                levelSprite.spriteName = "sj-A";
                break;
            case 4:
                levelSprite.spriteName = "sj-S";
                break;
        }
    }

    /// <summary>
    /// 兑换物品
    /// </summary>
    public void OnClickExchangeItem()
    {
        if (!PvPShopView.instance.isButtonCanClick)
        {
            return;
        }
        // Uses the shop's shared flag, so no slot can exchange while a draw or another exchange
        // holds it; both branches set it back.
        PvPShopView.instance.isButtonCanClick = false;
        if (DataItemCenter.GetItemCount(DataItemID.integral) < intergralCount)
        {
            UIManager.instance.ShowAlertTip(intergralIsNotEnough);
            PvPShopView.instance.isButtonCanClick = true;
        }
        else
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "积分商场界面", "兑换按钮", ItemManager.instance.GetItem(itemId).name);
            // The item is credited before the price is deducted; RefreshButton then sees the item
            // as owned and disables this slot.
            DataItemCenter.AddItemCount(itemId, 1);
            DataItemCenter.UseItem(DataItemID.integral, intergralCount);
            string tempString = string.Format(intergralIsEnough, DataItemCenter.GetItem(itemId).name);
            UIManager.instance.ShowAlertTip(tempString);

            RefreshButton();
            PvPShopView.instance.isButtonCanClick = true;
        }
    }
}
