/*
 * Builds a picker of fragment sources. InitFind reads the needed fragments from
 * SynthesisMachineView's shared list, clones one button per fragment plus one for the special
 * fragment onto a preset layout, and selects the special one. CheckCurItem moves the selection
 * frame and records the chosen level. OnClickLevel either jumps to a level or opens the special
 * fragment view. OnClickReturn, also reached through the back key, closes the view once and gives
 * input back to SynthesisMachineView.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindFragmentView : BaseTweenView
{
    public static FindFragmentView instance;

    /// <summary>
    /// Set only by CheckCurItem, and -1 for the special button; it is read only as the page-log
    /// value in OnClickLevel.
    /// </summary>
    private int curCheckLevel = -1;

    #region 碎片来源参数
    public FindFragmentButton findButtonPrefab;
    public Transform buttonParent;

    public int levelId = -1;//点击跳转的levelId
    /// <summary>
    /// Set false on the first return and never set back to true here, so later return clicks on
    /// this instance do nothing.
    /// </summary>
    private bool isButtonCanClick = true;

    public string specialFragmentAtlasName;//特殊图集名字

    public Transform[] pos2;
    public Transform[] pos3;
    public Transform[] pos4;
    public Transform[] pos5;
    public Transform[] pos6;

    public Transform kuang;//选中框
    #endregion

    void Awake()
    {
        // Holds the most recently awakened view.
        instance = this;
    }

    /// <summary>
    /// 初始化碎片图片
    /// </summary>
    public void InitFind(DataSynthesisItems _item = null)
    {
        // Works on SynthesisMachineView's shared list. Passing an item replaces that list's
        // contents with that one item.
        List<DataSynthesisItems> needItemList = SynthesisMachineView.instance.needToFindFragment;

        if (_item != null)
        {
            needItemList.Clear();
            needItemList.Add(_item);
        }
        #region 初始化按钮位置
        // One slot is added for the special fragment button. Counts above 5 use pos6, so a pos
        // array must have at least needCount entries.
        int _needCount = needItemList.Count + 1;//需要查看碎片的数量
        Transform[] _pos = null;
        switch (_needCount)
        {
            case 2:
                _pos = pos2;
                break;
            case 3:
                _pos = pos3;
                break;
            case 4:
                _pos = pos4;
                break;
            case 5:
                _pos = pos5;
                break;
            default:
                _pos = pos6;
                break;
        }
        #endregion

        Debug.LogError("_pos = " + _pos.Length + "____data = "+needItemList.Count);
        //初始化图片与跳转地，位置用_pos定
        for (int i = 0; i < needItemList.Count; i++)
        {
            GameObject obj = (GameObject)Instantiate(findButtonPrefab.gameObject);
            obj.transform.parent = buttonParent;
            obj.transform.localScale = Vector3.one;
            // Fragment buttons fill slots from 0 upward. For example, 2 items give a count of 3
            // and use pos3: items go to pos3[0] and pos3[1], and the special button goes to
            // pos3[2].
            obj.transform.position = _pos[i].position;
            FindFragmentButton script = obj.GetComponent<FindFragmentButton>();
            script.levelId = DataCenter.GetFragmentLevel(needItemList[i].itemId);
            SynthesisMachineView.instance.GetItemSpriteName(script.itemSprite,needItemList[i].spriteName, needItemList[i].atlas); //图片
            script.itemCountLable.text = "0/1";//暂时数量皆为0/1
            script.itemNameLable.text = DataItemCenter.GetItem(needItemList[i].itemId).name;  //名称 
            UIButton button = obj.GetComponent<UIButton>();
            // Reads the sprite name as it stands after the GetItemSpriteName call above, so this
            // line must stay after it.
            button.normalSprite = script.itemSprite.spriteName;
            obj.SetActive(true);

        }
        
        #region 碎片购买
            GameObject specialObj = (GameObject)Instantiate(findButtonPrefab.gameObject);
            specialObj.transform.parent = buttonParent;
            specialObj.transform.localScale = Vector3.one;
            // The special button always takes the last slot of the chosen layout and starts
            // selected.
            specialObj.transform.position = _pos[_pos.Length - 1].position;
            FindFragmentButton findFragmentButton = specialObj.GetComponent<FindFragmentButton>();
            // This -1 matches the value OnClickLevel checks to open the special fragment view
            // instead of a level.
            findFragmentButton.levelId = -1;//跳转特殊界面id是-1
            SynthesisMachineView.instance.GetItemSpriteName(findFragmentButton.itemSprite, DataItemCenter.GetItem(DataItemID.fragmentSpecial).spriteName, specialFragmentAtlasName); //图片
            findFragmentButton.itemCountLable.text = "" + DataItemCenter.GetItemCount(DataItemID.fragmentSpecial);
            UIButton uibutton = specialObj.GetComponent<UIButton>();
            uibutton.normalSprite = findFragmentButton.itemSprite.spriteName;
            findFragmentButton.itemNameLable.text = DataItemCenter.GetItem(DataItemID.fragmentSpecial).name; //碎片之神碎片
            specialObj.SetActive(true);

            //默认选中
            CheckCurItem(specialObj.transform, -1);
        #endregion
    }


    /// <summary>
    /// 选中框选中
    /// </summary>
    public void CheckCurItem(Transform _trans, int checkLevel)
    {
        curCheckLevel = checkLevel;
        // The frame only moves to the button's world position. It is not reparented, so it does
        // not follow the button if the button moves later.
        kuang.transform.position = _trans.transform.position;
    }

    #region 按钮方法

    /// <summary>
    /// 跳转到和前往获取界面
    /// </summary>
    public void OnClickLevel()
    {
        // -1 opens the special fragment pack view; any other value closes the views and opens that
        // level.
        if (levelId != -1)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "获取碎片界面", "前往关卡按钮", curCheckLevel + "");

            // Closes SynthesisMachineView and clears LevelView's click type before starting the
            // level, then closes this view last.
            UIManager.CloseView("SynthesisMachineView");
            LevelView.instance.ClickType = LevelViewClickType.None;
            LevelView.instance.OnClickLevel(levelId);
            UIManager.CloseView("FindFragmentView");
            return;
        }

        

        #region 获取特殊碎片界面
        // Opens the special fragment view with this view's name as its second argument, then
        // closes this view.
        UIManager.OpenView("GetSpecialFragmentView", "FindFragmentView");
        UIManager.CloseView("FindFragmentView");
        #endregion

    }

    #region 手机物理返回按钮处理
    protected override void OnBack()
    {
        // Runs the base back handling, then the same guarded return path as the return button.
        base.OnBack();
        this.OnClickReturn();
    }
    #endregion

    public void OnClickReturn()
    {
        if (!isButtonCanClick) return;
        isButtonCanClick = false;

        // Clears the gift-view flag and re-enables SynthesisMachineView's buttons before this view
        // closes.
        SynthesisMachineView.instance.isOpenGiftViewFromRoll = false;
        SynthesisMachineView.instance.IsButtonCanClick = true;
        UIManager.CloseView("FindFragmentView");
    }
    #endregion

}
