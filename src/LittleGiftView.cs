/*
 * A timed gift purchase popup. Start fills the countdown and may grant a one-time gold award, and
 * OnUpdate ticks the countdown each frame and closes the view at zero. ShowGift must be called to
 * fill the view: it picks free or full sprites, clones one LittleGiftItem per reward slot and sets
 * the prices. Purchases go through SDKBuy with OnBuy as the callback, and isButtonCanPress blocks
 * both buttons while a close or purchase is pending.
 */
using System;
using Howin;
using UnityEngine;

public class LittleGiftView : BaseTweenView {
	public UnityEngine.Transform[] itemPos;
	public LittleGiftItem giftItem;
	private DataGiftVO giftVO;
	public UILabel priceLable;
	public UILabel buyRmbLable;
	
	public UISprite nowPriceSprite; 
	public UISprite lastPriceSprite;
	public string nowFreeSpriteName;
	public string nowFullSpriteName;
	public string lastFreeSpriteName;
	public string lastFullSpriteName;

	public UISprite buttonPirceSprite;
	public string freeButtonSpriteName;
	public string fullButtonSpriteName;


	public UIAtlas menuCommonAtlas;
	public UIAtlas headIconAtlas;
	public UIAtlas giftAtlas;
	//这个才是需要设置的地方
	public UISprite buttonLableSprite;

	public UILabel timeLable;
	public float timeMax = 300;
	private float curTime = 0;
	public string timeTxt = "{0}分{1}秒{2}毫秒";


	//默认按键可以点击
	private bool isButtonCanPress = true;
	//判断是否是默认的
	private bool isLittleGift = false;

	[HowinInspectorLabel("最小奖励")]
	[HowinInspectorTag("奖励")] 
	public int awardGoldMin = 100;

	[HowinInspectorLabel("最大奖励")]
	public int awardGoldMax = 300;

	[HowinInspectorLabel("最大奖励")]
	public string awardGoldTip = "获得奖励{0}金币";

	/// <summary>
	/// The countdown starts full, so 300 shows 5 minutes and 0 seconds.
	/// </summary>
	private void Start() {
		curTime = timeMax;
		ShowFirstGoldAward();
	}

	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		countdownTime();
	}

	//这个方法是基本需要调用的方法
	public void ShowGift(DataGiftVO _giftVO, bool _isLittle = false) {
		ChangeGetButtonLableSprite();
		giftVO = _giftVO;
		isLittleGift = _isLittle;
		if(_isLittle){
			nowPriceSprite.spriteName = nowFreeSpriteName;
			lastPriceSprite.spriteName = lastFreeSpriteName;
			
			buttonPirceSprite.spriteName = freeButtonSpriteName;
		}
		else{
			nowPriceSprite.spriteName = nowFullSpriteName;
			lastPriceSprite.spriteName = lastFullSpriteName;
			
			buttonPirceSprite.spriteName = fullButtonSpriteName;
		}

		// Rewards beyond the number of itemPos slots are not shown, though OnBuy still grants all
		// of them.
		for (int i = 0; i < _giftVO.getGiftItem.Length; i++ )
		{
			if(i >= itemPos.Length)
			{
				break;
			}
			// Each clone is parented to its slot with zero local position and unit scale, so the
			// slot transform alone places it.
			GameObject itemObj = (GameObject)GameObject.Instantiate(giftItem.gameObject);
			itemObj.transform.parent = itemPos[i];
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;

			itemObj.GetComponent<LittleGiftItem>().SetGiftItem(_giftVO.getGiftItem[i].count);
			GetItemSpriteName(itemObj.GetComponent<LittleGiftItem>().itemSprite , _giftVO.getGiftItem[i].spriteName , _giftVO.getGiftItem[i].atlasName);
		}
		priceLable.text = _giftVO.priceTxt;
		//label冒险模式加的
	
		UILocalData.SetButtonAdvanceTxt(buyRmbLable, PaymentManager.instance.getChargeItem(26).money, "购买只要{0}元", true);

	}

	//图片
	public void GetItemSpriteName(UISprite _uiSprite,string _spriteName, string _atlasName)
	{

		ShowIcon(_uiSprite, _spriteName, _atlasName);
	}

	//把图片传进来
	private void ShowIcon(UISprite itemSprite ,string _spriteName , string _atlasName)
	{
		ShowIconFunc(itemSprite, GetAtlas(_atlasName), _spriteName);
	}

	private void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas, string itemSpriteName)
	{
		itemSprite.atlas = itemAtlas;
		itemSprite.spriteName = itemSpriteName;
	}
	//找到图集
	private UIAtlas GetAtlas(string _atlasName)
	{
		switch(_atlasName){
			case "MenuCommon":
				return menuCommonAtlas;
			case "headIcon":
				return headIconAtlas;
			case "menuGiftAltas":
				return giftAtlas;		
		}
		// Any atlas name other than the three handled gives a null atlas.
		return null;
	}
	//返回按键点击方法
	public void OnClickReturn() {
		if(!isButtonCanPress)
			return;
		isButtonCanPress = false;
		UIManager.CloseView("LittleGiftView");
		// With no LevelView open, the close is reported to PushSystem as a failed purchase;
		// otherwise LevelView's click state is cleared.
		if(LevelView.instance == null){
			PushSystem.instance.FailToBuy();
		}
		else{
			LevelView.instance.ClickType = LevelViewClickType.None;
		}
	}

	//buy确认触发按键
	public void OnClickToBuy() {
		if(!isButtonCanPress)
			return;
		isButtonCanPress = false;
		// The little or big gift id is chosen from the flag that ShowGift stored, and OnBuy is
		// called back with the result.
		if(isLittleGift)
			SDKBuy.instance.ItemBuy(BigGift.LITTLE_GIFT, OnBuy ,CheckPayPosPanel());
		else
			SDKBuy.instance.ItemBuy(BigGift.BIG_GIFT, OnBuy ,CheckPayPosPanel());
	}
	
	//根据那个界面有此界面，此界面触发时就传那个参数
	private PayPos CheckPayPosPanel()
	{
		// If either LevelInfoView or LevelView is open, the shop pay position is used; otherwise
		// the push one is.
		if(LevelInfoView.instance != null || LevelView.instance != null){
			return PayPos.商店小礼包;
		}else{
			return PayPos.推送小礼包;
		}
	}
	
	//触发成功
	public void OnBuy(bool _isSucceed) {
		// On success every reward is added, fragments are also flagged as new, and each name with
		// its count is appended to the alert text.
		if(_isSucceed) {
			DataItemCenter.SetFirstBuy("freeGift", 1);
			string tiptxt = "";
			tiptxt = "恭喜你获得: \n";
			for (int i = 0; i < giftVO.getGiftItem.Length; i++) {
				
				if(DataItemCenter.CheckItemTag(giftVO.getGiftItem[i].itemId,"fragment")){
					UILocalData.SetNewFragment(giftVO.getGiftItem[i].itemId,giftVO.getGiftItem[i].count);
				}
				DataItemCenter.AddItemCount(giftVO.getGiftItem[i].itemId, giftVO.getGiftItem[i].count);
				
				tiptxt += DataItemCenter.GetItem(giftVO.getGiftItem[i].itemId).name + "×" + giftVO.getGiftItem[i].count + "\n";
			}
			UIManager.instance.ShowAlertTip(tiptxt);
			UIManager.CloseView("LittleGiftView");
			
			if(LevelView.instance == null){
				PushSystem.instance.SucceedToBuy();
			}
			else{
				LevelView.instance.speaker.SetActive(false);
				LevelView.instance.ClickType = LevelViewClickType.None;
				PortMgr.portSound.StopFx(SndIdMenu.Update);
			}
		}
		
		// Reset on both outcomes, so the buttons work again after a failed purchase.
		isButtonCanPress = true;
	}

	//简单粗暴的方法替换
	private void ChangeGetButtonLableSprite(){
		//触发有效期
		UILocalData.SetPayButton(ButtonType.立即领取, null, buttonLableSprite);
	}
	//倒计时
	private void countdownTime () {
		curTime -= Time.deltaTime;
		
		// Once time is up this runs every frame, but isButtonCanPress lets at most one close
		// through.
		if (curTime <= 0) {
			OnClickReturn ();
		}
		// Splits the seconds left: 125.75 gives 2 minutes, 5 seconds and 750 milliseconds.
		int leftMin = (int)(curTime / 60);
		int leftSecond = (int)(curTime - leftMin * 60);
		// The sub-second value is in milliseconds, as the label says, so 2.5s left shows 2 and 500.
		int milliSecond = (int)((curTime - leftMin * 60 - leftSecond) * 1000);
		timeLable.text = string.Format (timeTxt, leftMin, leftSecond, milliSecond);
	}

	/**
	 * 
	 * 第一次奖励金币
	 * 
	 * */
	private void ShowFirstGoldAward() {
		// The count of item 1150 is passed to GetFirstLittleGiftAward. When that allows the award,
		// the same value is recorded with SetFirstLittleGiftAward after the gold is added.
		int awardTime = DataItemCenter.GetItemCount(1150);
		if(DataItemCenter.GetFirstLittleGiftAward(awardTime)) {
			// Unity's integer Random.Range excludes the maximum, so with 100 and 300 the gold is
			// 100 to 299.
			int gold = UnityEngine.Random.Range(awardGoldMin, awardGoldMax);
			DataItemCenter.AddItemCount(DataItemID.coin, gold);
			DataItemCenter.SetFirstLittleGiftAward(awardTime);
			UIManager.ShowAlert(string.Format(awardGoldTip, gold));
		}	
	}
}
