/*
 * PvP name and avatar setup screen. Start puts a random name from playName into the input, or
 * playName[nameInd] when nameInd is in range. Confirming stores the name, the avatar and a shown
 * flag through DataItemCenter and saves an avatar list, then opens PvPStartView and closes this
 * view. IsButtonCanClick locks the buttons and the input box while the avatar picker is open.
 */
using UnityEngine;

public class SetPlayerNameAndSpriteView : BaseTweenView
{
    public static SetPlayerNameAndSpriteView instance;

    public UIInput inputConten;
    public UISprite headSprite;
    public BoxCollider inputBox;

    public string[] headSpriteName;
    public string pvpSpriteName;

    public string[] playName; 
    
  	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
        OnClickChooseName();
	}

    private bool isButtonCanClick = true;

    /// <summary>
    /// Setting this also enables or disables the input collider, so false blocks typing as well as
    /// clicks.
    /// </summary>
    public bool IsButtonCanClick
    {
        get
        {
            return isButtonCanClick;
        }
        set
        {
            inputBox.enabled = value;
            isButtonCanClick = value;
        }
    }

    public string nameIsNullAd = "请输入一个名字，或者随机一个名字！";

    public int nameInd = -1;

    #region 重新排列头像

    /// <summary>
    /// 重新排列最后选择限号列表
    /// </summary>
    private void SaveLastNameSpriteList()
    {
        // Joins names with underscores, always starting with the first entry. Each later name is
        // added unless it equals the PvP head sprite for pvpSpriteName; for example, names a, b, c
        // with b excluded give "a_c".
        string saveFriendNameStr = headSpriteName[0];
        for (int i = 1; i < headSpriteName.Length; i++)
        {
            if (DataItemCenter.GetPvPHeadSprite(pvpSpriteName) == headSpriteName[i])
            {
                continue;
            }

            saveFriendNameStr = saveFriendNameStr + "_" + headSpriteName[i];


        }
        DataItemCenter.SetAllHeadSprite(saveFriendNameStr);
    }
    #endregion

    #region 按钮方法

    public void OnClickSure()
    {
        string inputContenStr = inputConten.value;
        if (inputContenStr == "" || inputContenStr == null)
        {
            UIManager.instance.ShowAlertTip(nameIsNullAd);
        }
        else if (DataController.instance.IsSensitiveWord(inputContenStr))
        {
            UIManager.instance.ShowAlertTip("你输入的昵称不合法，请重新输入！");
        }
        else
        {
            // The click lock is checked only after validation, so the alert tips still show while
            // the view is locked.
            if (!IsButtonCanClick)
                return;

            DataItemCenter.SetPvPName(inputContenStr);
            DataItemCenter.SetPvPHeadSprite(pvpSpriteName);
            DataItemCenter.SetPvPIsShow(1);
            SaveLastNameSpriteList();
            UIManager.OpenView("PvPStartView", "SetPlayerNameAndSpriteView");
            ActiveEnterView.instance.clickType = ActiveEnterViewClickType.NONE;
            UIManager.CloseView("SetPlayerNameAndSpriteView");
        }
    }

    public void OnClickChooseName()
    {
        int rand = Random.Range(0, playName.Length);
        // Random.Range excludes its upper bound, so the random pick is 0 to Length-1. For example,
        // nameInd 2 with five names always picks playName[2], while -1 or 5 keeps the random pick.
        rand = nameInd >= 0 && nameInd < playName.Length ? nameInd : rand;
        inputConten.value = playName[rand];
        
    }

    public void OnClickChooseSprite()
    {
        if (!IsButtonCanClick)
            return;
        IsButtonCanClick = false;
        UIManager.OpenView("SetPlayerHeadSpriteView", "SetPlayerNameAndSpriteView");
    }
    public void OnClickReturn()
    {
        if (!IsButtonCanClick) return;
        IsButtonCanClick = false;

        ActiveEnterView.instance.clickType = ActiveEnterViewClickType.NONE;
        UIManager.CloseView("SetPlayerNameAndSpriteView");
        ActiveEnterView.instance.ShowView();
    }

    protected override void OnBack()
    {
        base.OnBack();
        this.OnClickReturn();
    }
    #endregion

}
