/*
 * VIP screen driven by the count of item 803, which is read as the VIP level 0 to 3. init shows
 * the badge, rewards and text for the current level, and from level 3 disables the buy button.
 * chargeForVIP starts a purchase at the price for the next level; on success OnBuy0 grants that
 * tier's daily gift items, sets item 803 to the new level, slides a new VipViewItem in, shows an
 * alert tip and runs init again. OnUpdate flips a hint hand sprite until level 3.
 */
using UnityEngine;
using System;

public class VipView : BaseTweenView {

	public static VipView instance = null;


	public UISprite m_VIP;
	public UIButton m_button;
	public UISprite m_buttonLabel;

	/// <summary>
	/// Today's gift list, loaded in Start before init reads it; init and OnBuy0 depend on it.
	/// </summary>
	public DataDailyGiftVO daliyGift;
	
	public string[] v1Text;
	public string[] v2Text;
	public string[] v3Text;

	public UILabel buyDscLable;
	public UIAtlas menuCommonAtlas;
	public UIAtlas headIconAtlas;
	public UIAtlas giftAtlas ;
	public TweenPosition headTwp;

	public Transform initTrans;
	public VipViewItem viewItemPrefab;
	public VipViewItem viewItemObj ;

	public float changeHandTime = 0;
	public UISprite handSprite;
	public string upHand = "";
	public string downHand = "";
	/// <summary>
	/// Back from UIManager's Escape closes this view the same way as the close button.
	/// </summary>
	protected override void OnBack() {
		OnClickClose();
	}

	void Awake()
	{
		instance = this;

	}

	void init() 
	{	
		// Level 3 also takes the default branch here; the check further down then replaces the
		// button and text.
		switch (DataItemCenter.GetItemCount (803)) {
		case 0:
			{
				m_VIP.spriteName="vip-huang-jin";
				viewItemObj.SetCurInfo(daliyGift.everyDayGetItemV1,v1Text,DataController.instance.vip0RewardId);
				// All three branches use charge item 11's price for the next-level text.
				UILocalData.SetButtonAdvanceTxt(buyDscLable,PaymentManager.instance.getChargeItem(11).money,"下一级VIP需要{0}元",true);	
			}
			break;
		case 1:
			{
				m_VIP.spriteName="baijin";
				viewItemObj.SetCurInfo(daliyGift.everyDayGetItemV2,v2Text,DataController.instance.vip1RewardId);
				UILocalData.SetButtonAdvanceTxt(buyDscLable,PaymentManager.instance.getChargeItem(11).money,"下一级VIP需要{0}元",true);	
			}
			break;
		default	:
			{
				m_VIP.spriteName="vip-zuan-shi";
				viewItemObj.SetCurInfo(daliyGift.everyDayGetItemV3,v3Text,DataController.instance.vip2RewardId);
				UILocalData.SetButtonAdvanceTxt(buyDscLable,PaymentManager.instance.getChargeItem(11).money,"下一级VIP需要{0}元",true);	
			}
			break;	
		};

		UILocalData.SetPayButton(ButtonType.享受特权,null,m_buttonLabel);

		if(DataItemCenter.GetItemCount (803)==3)
		{			
			UILocalData.SetButtonAdvanceTxt(buyDscLable,0,"",false);
			UILocalData.SetPayButton(ButtonType.已领取,null,m_buttonLabel);
			m_button.enabled = false;	
		}	
	}
	void Start () {
		ShowTweenInvoke();
		// Loaded by day of month, so the same gift list comes back on that day of every month.
		daliyGift = DataCenter.GetDailyGiftList(DateTime.Now.Day);
		init ();
	}

	protected override void ShowTweenEnd() {
		base.ShowTweenEnd();
	}
	/// <summary>
	/// Closes by the name "VipView", which works only if the view was opened under that name, since
	/// UIManager renames each copy to the requested name.
	/// </summary>
	protected override void HideTweenEnd() {
		base.HideTweenEnd();
		if(LevelView.instance!=null)
			LevelView.instance.ClickType = LevelViewClickType.None;
		UIManager.CloseView("VipView");
	}

	public void OnClickClose() {
		HideTween();
		// When the daily login reward has not been received, the menu is opened as this view
		// hides.
		if(!DailyLogin.isReceive())
		{
			UIManager.OpenView("MenuView","None");
		}
	}

	#region data interface
	public int getTime() {
		return 0;
	}
	public void setTime(int x) {
	}
	/// <summary>
	/// Returns the price of the 803 purchase entry whose count equals x, or 0 when none matches.
	/// </summary>
	public int getVIPPriceID(int x){
		DataPropBuyVO[] list = DataCenter.GetPropBuyLevelList(803);
		int priceId = 0 ;
		for(int i = 0;i < list.Length;i++){
			if(list[i].count == x){
				priceId = list[i].price;
				break;
			}
		}
		return priceId;

	}
	#endregion

	public void chargeForVIP() {

		// Blocks repeated purchases until it is cleared by a failed purchase or by ResetButton,
		// which VipViewItem calls from CanDestoryObj.
		if(isClick) return;
		isClick = true;

		int VIP = DataItemCenter.GetItemCount(803);
		int ChargePhysical = PhysicalSystem.instance.GetPhysicalValue();
		switch(VIP)
		{
		case 0:
			// The price always belongs to the next level: level 0 buys entry 1, level 1 entry 2
			// and anything higher entry 3.
			SDKBuy.instance.ItemBuy(803, 1, getVIPPriceID(1), new SDKBuyHandle(OnBuy0), PayPos.VIP_VIEW);
			break;
		case 1:
			SDKBuy.instance.ItemBuy(803, 1, getVIPPriceID(2), new SDKBuyHandle(OnBuy0), PayPos.VIP_VIEW);
			break;
		default:
			SDKBuy.instance.ItemBuy(803, 1, getVIPPriceID(3), new SDKBuyHandle(OnBuy0), PayPos.VIP_VIEW);
			break;
		}
	}
	public void OnBuy0(bool isSueccees)
	{
		if(isSueccees)
		{
			GenarateViewItem();
			int VIP = DataItemCenter.GetItemCount(803);
			Debug.Log("vip count is" + VIP);
			int ChargePhysical = PhysicalSystem.instance.GetPhysicalValue();
		        string str = "恭喜你获得:";
			    LotteryView.SetSuperTimesFree ();
		// Cases 1 and 2 grant that tier's items and set 803 to match; any other count grants tier
		// 3 items, fills physical strength, sets 803 to 3 and hides the view.
		switch(VIP)
		{
		case 1:
			str = ReceiveRewardFunc (str, daliyGift.everyDayGetItemV1);
			DataItemCenter.SetItemCount(803,1);
			str+="并开启幸运夺宝免费抽取功能";
			break;
		case 2:
			str = ReceiveRewardFunc (str, daliyGift.everyDayGetItemV2);
			DataItemCenter.SetItemCount(803,2);
			str+="幸运夺宝免费时间缩短";
			break;
		default:
			str = ReceiveRewardFunc (str, daliyGift.everyDayGetItemV3);
			DataItemCenter.SetItemCount(803,3);
			PhysicalSystem.instance.SetFull();
			str+="无限体力\n";
			str+="幸运夺宝免费时间缩短";
			HideTween();
			break;
		};
			if(LevelView.instance != null) {
				LevelView.instance.ShowLotteryCount();
			}
			UIManager.instance.ShowAlertTip(str);	

			// Runs init again so the badge, text and button show the new level.
			init ();
		}
		else
		{
			isClick=false;
		}
	}
	/// <summary>
	/// Adds every gift item to the inventory, records fragments as new, and appends one
	/// "name×count" line per item; for example one item with count 2 adds its name, "×2" and a line
	/// break.
	/// </summary>
	string ReceiveRewardFunc(string _str, DataDailyGiftItem[] _everyDayGetItemV)
	{
		for(int i=0; i<_everyDayGetItemV.Length; i++)
		{
		if(DataItemCenter.CheckItemTag(_everyDayGetItemV[i].itemId,"fragment"))
		{
			UILocalData.SetNewFragment (_everyDayGetItemV[i].itemId, _everyDayGetItemV[i].count);
		}
		DataItemCenter.AddItemCount(_everyDayGetItemV[i].itemId,_everyDayGetItemV[i].count);
		_str+=DataItemCenter.GetItem(_everyDayGetItemV[i].itemId).name + "×" + _everyDayGetItemV[i].count+"\n";
		}
		return _str;
	}
	void slideWord(string daimond, string coin, string phsical)
	{		
		string tmpStr = "恭喜你获得VIP礼包" + "\n" + daimond + "\n" + coin + "\n" + phsical;
		UIManager.instance.ShowAlertTip(tmpStr);
	}

	//显示道具的图片
	public void GetItemSpriteName(UISprite _uiSprite,string _spriteName, string _atlasName)//_spriteName :图片名;_atlasName:使用图集
	{
		ShowIcon(_uiSprite, _spriteName, _atlasName);
	}
	void ShowIcon(UISprite itemSprite,string _spriteName, string _atlasName)
	{
		ShowIconFunc(itemSprite, GetAtlas(_atlasName), _spriteName);
	}
	void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas, string itemSpriteName)
	{
		itemSprite.atlas = itemAtlas;
		itemSprite.spriteName = itemSpriteName;
	}
	/// <summary>
	/// Names other than the three listed give null, which ShowIconFunc would set as the sprite's
	/// atlas.
	/// </summary>
	public UIAtlas GetAtlas(string _atlasName)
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
	private bool isClick = false;

	public void ResetButton()
	{
		isClick = false;
	}
    public void SetCurHeadOfVip()
    {
		headTwp.ResetToBeginning();
		headTwp.PlayForward();
    }
    
	private void GenarateViewItem()
	{
		// The new item starts at initTrans and shares the current item's parent; the old item
		// slides out and the new one slides in, then becomes viewItemObj.
		GameObject itemObj = (GameObject)GameObject.Instantiate(viewItemPrefab.gameObject, initTrans.position, Quaternion.identity);
		itemObj.transform.parent = viewItemObj.transform.parent;
		itemObj.transform.localScale = Vector3.one;
		viewItemObj.GetStartToRemove();
		itemObj.GetComponent<VipViewItem>().GetStartToShow();
		viewItemObj = itemObj.GetComponent<VipViewItem>();
	}

	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		curTime += Time.deltaTime;
		ChangeHand(ref curTime);
	}

	/// <summary>
	/// curTime is passed by reference so the reset to 0 after a flip reaches the field. At level 3
	/// or higher the hand's parent is hidden and no flip happens; below that the sprite swaps
	/// between upHand and downHand every changeHandTime seconds.
	/// </summary>
	void ChangeHand(ref float _curTime)
	{
		if(DataItemCenter.GetItemCount (803)>2){
			handSprite.transform.parent.gameObject.SetActive(false);
		}else{		
			if(_curTime < changeHandTime){
				return;
			}
			if(handSprite.spriteName == upHand){
				handSprite.spriteName = downHand;
			}
			else{
				handSprite.spriteName =upHand;
			}
			_curTime = 0;
			handSprite.transform.parent.gameObject.SetActive(true);
	   }
	}
	private float curTime = 0;
}
