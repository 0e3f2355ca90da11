/*
 * Shows a pushed item offer: Initialization classifies an item id by tag as avatar, snowboard or
 * weapon, reads its first level data, spawns and animates its model, and fills the title, ability
 * bars, texts and quality sprite. SetTitleText and SetAniName must be called before
 * Initialization, because GetPanelData and ModelPlayAni read titleText and modelAniName while it
 * runs. The buy button passes the level's price and a pay position taken from PushSystem's game
 * site to SDKBuy, and OnCallBack records a successful purchase. A normal panel closes through
 * HideTween, whose end reports the result to PushSystem; a special panel closes directly and
 * re-enables PvPEndView's buttons.
 */
using UnityEngine;

public class PushPanel : BaseTweenView {
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static PushPanel instance;
	//一个推送物品类型
	private enum ShowItemType
	{
		NONE,
		人物,
		滑板,
		武器
	}
	//是否抽中特殊礼包
	private bool isSpecial = false;
	//模型缩放
	public float modelScaleSize = 0;
	//模型位置偏移
	public float modelForwardDistance = 0;
	//模板种类
	private PayPos panelPosition = PayPos.UNKNOW;

	public Transform modelTrans;
	public Transform weaponModelTrans;
	public float weaponModelScale;
	
	//能力种类+力量
	public UILabel ablityName1Lable;
	public UILabel ablityName2Lable;
	public GameObject[] ablityBar1Sprite;
	public GameObject[] ablityBar2Sprite;
	
	//特殊奖励文字
	public UILabel specialTextLable1;
	public UILabel specialTextLable2;
	
	//品级lable贴图
	public UISprite levelWordSprite;
	//左上角title图片
	public UISprite titleIcon;
	//左上角title文字
	public UILabel[] titleLable;
	//购买按钮
	public GameObject buyButton;
	//黑色背景
	public GameObject blackBackGround;
	//面板内容框口
	public Transform instancePanel;
	
	//保存推送物品的ID
	public int itemId; 
	//保存物品的等级ID
	private int itemLevelId;
	
	[HideInInspector]
	//属性种类
	public string ablityName1Text;
	[HideInInspector]
	public string ablityName2Text;
	
	//属性数量
	[HideInInspector]
	public int ablityCount1;
	[HideInInspector]
	public int ablityCount2;
	
	//特殊属性文本
	[HideInInspector]
	public string text1;
	[HideInInspector]
	public string text2;
	
	//品级贴图
	[HideInInspector]
	public string levelWord;
	
	//展示物品的类型
	private ShowItemType showItemType = ShowItemType.NONE;
	
	//标题文字
	string titleText = "";
	//模型动画
	string modelAniName = "";
	
	//防止按钮连点(功能未完全响应完就执行第二次)
	bool isButtonCanPress = true;
	/// <summary>
	/// Set only by a successful OnCallBack; HideTweenEnd reads it to choose between SucceedToBuy
	/// and FailToBuy.
	/// </summary>
	bool isBuySucceed = false;

	//显示标签
	public UILabel pushBuyLable;
	
	void Awake()
	{
		instance = this;
	}
	
	//推送序列的初始化，设置所有的显示参数
	public void Initialization(int _itemId,bool _isSpecial = false)
	{
		
		// CheckItem also stores itemId and sets showItemType, which every later step switches on;
		// an id with none of the three tags returns null and leaves the panel unfilled.
		var data = CheckItem(_itemId);
		if(data == null)
			return ;
		// Always uses the item's level1Id, so the panel shows first-level stats, and itemLevelId
		// is kept for the buy price.
		var levelData = CheckItemLevel(data); 
		
		
		CheckModelIcon(data);
		
		GetData(levelData);
		
		// Must run before GetPanelData, which copies levelWord to the sprite; a quality outside 1
		// to 4 leaves the previous levelWord in place.
		GetLevelWord(data);
		
		GetPanelData();
		
		// Only the special path shows the black background and buy button, moves the panel to the
		// origin and fills the price label.
		if(_isSpecial)
		{
			blackBackGround.SetActive(true);
			isSpecial = _isSpecial;
			buyButton.SetActive(true);
			instancePanel.localPosition = Vector3.zero;
			
			CheckShowAdvanceLable();
		}
	}
	//设置面板
	private void GetPanelData()
	{
		for(int i = 0; i < titleLable.Length;i ++)
		{
			titleLable[i].text = titleText;
		}
		SetAblityValue();
		SetSpecialLableText();
		levelWordSprite.spriteName = levelWord;
	}

	//设置说明文字
	private void SetSpecialLableText()
	{
		specialTextLable1.text = text1;
		specialTextLable2.text = text2;
	}
	
	//设置能力值数量
	private void SetAblityValue()
	{
		ablityName1Lable.text = ablityName1Text;
		ablityName2Lable.text = ablityName2Text;

		// Every bar is hidden first, so only the first ablityCount bars end up active; e.g.
		// ablityCount1 = 3 with five bars lights bars 0, 1 and 2.
		for(int i = 0;i < ablityBar1Sprite.Length;i ++)
		{
			ablityBar1Sprite[i].SetActive(false);
			ablityBar2Sprite[i].SetActive(false);
		}
		
		for(int i = 0 ;i < ablityCount1;i ++)
		{
			//防止出现配置超出，此处做检查
			if(i < ablityBar1Sprite.Length)
			{
				ablityBar1Sprite[i].SetActive(true);
			}
			
		}
		
		for(int i = 0 ; i < ablityCount2;i ++)
		{
			if(i < ablityBar1Sprite.Length)
			{
			ablityBar2Sprite[i].SetActive(true);
			}
		}
	}
	//设置顶部图标
	public  void SetTitleIcon(string _spriteName)
	{
		titleIcon.spriteName = _spriteName;
	}
	
	//根据物品类别，设置模型还是图片
	private void CheckModelIcon(DataEquipVO _dataVO)
	{
		// This local hides the modelTrans field; SetIconModelTrans still parents models under the
		// field.
		Transform modelTrans;
		//暂时全部为模型
		switch(showItemType)
		{
		// No model is created for NONE.
		case ShowItemType.NONE:
			break;
		case ShowItemType.人物:
			DataRoleVO roleData = _dataVO as DataRoleVO;
			modelTrans = SetIconModelTrans(CreatIconModel(roleData.prefab));
			ModelPlayAni(modelTrans.gameObject);
			break;
		case ShowItemType.滑板:
			DataSnowboardVO snowboardData = _dataVO as DataSnowboardVO;
			modelTrans = SetIconModelTrans(CreatIconModel(snowboardData.prefab));
			ModelPlayAni(modelTrans.gameObject);
			break;
		case ShowItemType.武器:
			DataWeaponVO weaponData = _dataVO as DataWeaponVO;
			// Weapons are parented under weaponModelTrans and scaled by weaponModelScale instead
			// of the shared model parent and modelScaleSize.
			modelTrans = SetIconModelTrans(CreatIconModel(weaponData.prefab),true);
			ModelPlayAni(modelTrans.gameObject);
			break;
		}
	}
	//创建一个模型，名字传入参数包含后缀
	private GameObject CreatIconModel(string _prefabName)
	{
		// The name is loaded from a Resources folder under "UI/", and the loaded asset is cloned.
		return (GameObject)Instantiate(Resources.Load("UI/"+_prefabName));
	}
	
	//设置模型位置等
	private Transform SetIconModelTrans(GameObject _model,bool isWeapon = false)
	{
		Transform trans = _model.transform;
		if(!isWeapon)
		{
			trans.parent = modelTrans;
			trans.localScale = Vector3.one * modelScaleSize;
		}
		else{
			trans.parent = weaponModelTrans;
			trans.localScale = Vector3.one * weaponModelScale;
		}
		// Every kind shares modelForwardDistance: the model sits at its parent's origin moved
		// along local z, e.g. 2 gives (0, 0, 2).
		trans.localPosition = Vector3.zero + Vector3.forward * modelForwardDistance;
		
		return trans;
	}
	//模型播放动画
	private void ModelPlayAni(GameObject _model)
	{
		// The model root needs a UIModelAnimator; its animation is switched on before modelAniName
		// is played.
		if(!_model.GetComponent<UIModelAnimator>().GetAni().enabled)
			_model.GetComponent<UIModelAnimator>().GetAni().enabled = true;
		
		_model.GetComponent<UIModelAnimator>().GetAni().Play(modelAniName);
	}
	//关闭动画执行之后执行
	protected override void HideTweenEnd ()
	{
		base.HideTweenEnd ();
		
		// isBuySucceed decides which PushSystem result is reported before the view is closed.
		if(isBuySucceed)
			PushSystem.instance.SucceedToBuy();
		else
			PushSystem.instance.FailToBuy();
		
		UIManager.CloseView("PushPanel");
	}
	
	//检查是什么展示物品！滑板 or 武器 or 人物
	//并返回物品VO
	private DataEquipVO CheckItem(int _itemId)
	{
		// Tags are checked in the order avatar, snowboard, weapon, so an id with several tags
		// takes the first match.
		itemId = _itemId;	
		if(DataItemCenter.CheckItemTag(_itemId, "avatar"))
		{
			showItemType = ShowItemType.人物; 
			DataCenter.GetDataRole(_itemId);
			return DataCenter.GetDataRole(_itemId);
		}else if(DataItemCenter.CheckItemTag(_itemId, "snowboard"))
		{
			showItemType = ShowItemType.滑板;
			return DataCenter.GetDataSnowboard(_itemId);
		}else if(DataItemCenter.CheckItemTag(_itemId, "weapon"))
		{
			showItemType = ShowItemType.武器;
			return DataCenter.GetDataWeapon(_itemId);
		}
		else{
			showItemType = ShowItemType.NONE;
			Debug.LogError("推送面板展示物品的类型为空，出错！请检查");
			return null;
		}
	}
	
	private DataEquipLevelVO CheckItemLevel(DataEquipVO _dataVO)
	{
		itemLevelId = _dataVO.level1Id;
		switch(showItemType)
		{
		case ShowItemType.人物:
			return DataCenter.GetDataRoleLevel(itemLevelId);
		case ShowItemType.滑板:
			return DataCenter.GetDataSnowboardLevel(itemLevelId);
		case ShowItemType.武器:
			return DataCenter.GetDataWeaponLevel(itemLevelId);
		default:
			Debug.LogError("推送界面类型出错");
			// Pauses the editor after logging, then returns null to the caller.
			Debug.Break();
			return null;
		}
	}
	
	private void GetData(DataEquipLevelVO _dataLevelVO)
	{
		
		ablityName1Text = _dataLevelVO.viewAtt1Name;
		ablityName2Text = _dataLevelVO.viewAtt2Name;
		
		// These counts decide how many bars SetAblityValue lights.
		ablityCount1 = _dataLevelVO.viewAtt1CountShort;
		ablityCount2 = _dataLevelVO.viewAtt2CountShort;
		
		text1 = _dataLevelVO.viewCompositeName;
		text2 = _dataLevelVO.viewCompositeInfo;
	}

	//检查商城弹出位置
	private void CheckPanelPosition()
	{
		// INSTANCEEND maps to FUNCTION_008 and SCROLLCELEBRATE to INTERFACE_0003; DIANHUA,
		// SETMEAL, JOURNEY and HUIGUI map to INTERFACE_0002; every other site, listed or not, uses
		// INTERFACE_0001.
		switch(PushSystem.instance.gameSite)
		{
		case DataPushGameSite.CITY:
			panelPosition = PayPos.INTERFACE_0001;
			break;
		case DataPushGameSite.LOADING:
			panelPosition =  PayPos.INTERFACE_0001;
			break;
		case DataPushGameSite.PVPEND:
			panelPosition =  PayPos.INTERFACE_0001;
			break;
		case DataPushGameSite.INSTANCEEND:
			panelPosition = PayPos.FUNCTION_008;
			break;
		case DataPushGameSite.UPGRADE:
			panelPosition =  PayPos.INTERFACE_0001;
			break;
		case DataPushGameSite.DIANHUA:
			panelPosition = PayPos.INTERFACE_0002;
			break;
		case DataPushGameSite.SETMEAL:
			panelPosition = PayPos.INTERFACE_0002;
			break;
		case DataPushGameSite.JOURNEY:
			panelPosition = PayPos.INTERFACE_0002;
			break;
		case DataPushGameSite.HUIGUI:
			panelPosition = PayPos.INTERFACE_0002;
			break;
		case DataPushGameSite.SCROLLCELEBRATE:
			panelPosition = PayPos.INTERFACE_0003;
			break;
		default:
			panelPosition =  PayPos.INTERFACE_0001;
			break;
		}
	}
	//通过抽中的道具去查询品级贴图
	private void GetLevelWord(DataEquipVO _dataVO)
	{
		switch(_dataVO.quality)
		{
		case 1:
			levelWord = "sj-C";
			break;
		case 2:
			levelWord = "sj-B";
			break;
		case 3:
			levelWord = "sj-A";
			break;
		case 4:
			levelWord = "sj-S";
			break;
		}
	}
	
	//set标题文本
	public void SetTitleText(string _str)
	{
		titleText = _str;
	}
	//设置动画名字
	public void SetAniName(string _name)
	{
		modelAniName = _name;
	}
//===============================================Button==
	//返回按钮被点击
	public void OnClickReturn()
	{
		if(!isButtonCanPress)
			return;
		// This flag is shared by both buttons and is set back to true only when a purchase fails,
		// so one click locks the panel until it closes.
		isButtonCanPress = false;

		// A normal panel closes through the hide tween, so HideTweenEnd reports FailToBuy; a
		// special panel closes at once through UIManager without going through HideTween.
		if(!isSpecial)
			HideTween();
		else
		{
			PvPEndView.instance.isButtonCanClick = true;
			UIManager.CloseView("PushPanel");
		}
	}
	//购买按钮被点击
	public void OnClickBuyItem()
	{
		if(!isButtonCanPress)
			return;
		isButtonCanPress = false;

		// The pay position is worked out at click time from PushSystem's current game site.
		CheckPanelPosition();
		switch(showItemType)
		{
			case ShowItemType.人物:
			// The price is read from the level data for the itemLevelId stored during
			// Initialization.
			SDKBuy.instance.ItemBuy (itemId,1, DataCenter.GetDataRoleLevel(itemLevelId).price, new SDKBuyHandle(OnCallBack),panelPosition);
			break;
			case ShowItemType.武器:
			SDKBuy.instance.ItemBuy (itemId,1, DataCenter.GetDataWeaponLevel(itemLevelId).price,new SDKBuyHandle(OnCallBack),panelPosition);
			break;
			case ShowItemType.滑板:
			SDKBuy.instance.ItemBuy (itemId,1, DataCenter.GetDataSnowboardLevel(itemLevelId).price, new SDKBuyHandle(OnCallBack),panelPosition);
			break;
		}
		
	}
	//购买之后的返回接口
	public void OnCallBack(bool isSucceed)
	{
		// On success the bought item is set as the one in use for its kind and its count is set to
		// 1.
		if(isSucceed)
		{
			//USP数据赋值
			switch(showItemType)
			{
				case ShowItemType.人物:
				GameDataManager.setVal(G_DataType.AVATARTOUSE,itemId);
				break;
				case ShowItemType.武器:
				GameDataManager.setVal(G_DataType.WEAPONTOUSE,itemId);
				
				break;
				case ShowItemType.滑板:
				GameDataManager.setVal(G_DataType.SNOWBOARDTOUSE,itemId);
				
				break;
			}
			DataItemCenter.SetItemCount(itemId,1);
			
			isBuySucceed = true;
			// A normal purchase closes TalkPanel and hides with the tween, so HideTweenEnd then
			// calls SucceedToBuy.
			if(!isSpecial)
			{
				TalkPanel.instance.CloseTalkPanel();

				HideTween();
			}
			else
			{
				PvPEndView.instance.isButtonCanClick = true;
				UIManager.CloseView("PushPanel");
			}
		}
		else
			isButtonCanPress = true;
	}

	//从自己的配置表里读取是否有优惠内容，然后显示出来
	private void CheckShowAdvanceLable()
	{
		// Repeats CheckItem's tag checks rather than using showItemType; an id with none of the
		// tags leaves pushBuyLable unchanged.
		int id = itemId;
		int priceId;
		if(DataItemCenter.CheckItemTag(id,"avatar"))
		{
			priceId = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(id).level1Id).price;
			CheckPayType(priceId);
		}
		else if(DataItemCenter.CheckItemTag(id,"snowboard"))
		{
			priceId = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(id).level1Id).price;
			CheckPayType(priceId);
		}
		else if(DataItemCenter.CheckItemTag(id,"weapon"))
		{
			priceId = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(id).level1Id).price;
			CheckPayType(priceId);
		}
	}
	//检查是哪种货币购买方式
	private void CheckPayType(int _priceId)
	{
		// Prices are tried in the order coin, diamond, fragment, money, and the first positive one
		// picks the label text; if none is positive, the label stays as it was.
		PayConfigItem itemVO = PayConfigManager.getPayConfig(_priceId);
		
		if(itemVO.priceInCoin > 0)
		{
			UILocalData.SetButtonAdvanceTxt(pushBuyLable,itemVO.priceInCoin,"购买需要{0}金币" , true);
		}
		else if(itemVO.priceInDiamond > 0)
		{
			UILocalData.SetButtonAdvanceTxt(pushBuyLable,itemVO.priceInDiamond, "购买需要{0}钻石" , true);
		}
		else if(itemVO.priceInFragment > 0)
		{
			UILocalData.SetButtonAdvanceTxt(pushBuyLable,itemVO.priceInMoney, "购买需要{0}钻石", true);
		}
		else if(itemVO.priceInMoney > 0)
		{
			UILocalData.SetButtonAdvanceTxt(pushBuyLable,itemVO.priceInMoney, "购买需要{0}元", true);
		}
	}
}
