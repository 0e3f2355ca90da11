/*
 * Shows a gift pack offer, either a free first-time pack or a paid one, for the oil, speed or time
 * flows, and hands the outcome back to the view that opened it. InitDataSprite is the entry point:
 * it loads the gift record, picks the price text, picks the title and free layout, then builds
 * item icons under the slot transforms. Purchases go through SDKBuy with callbacks that grant the
 * items, set the freeGift first-buy value, close this view and resume the calling view. The free
 * layout also starts a wall-clock countdown that takes the return path when it runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GiftView : BaseTweenView {
	/// <summary>
	/// Set in Awake; GiftViewItem and OilView reach this view through it, and the last instance to
	/// awake replaces any earlier one.
	/// </summary>
	public static GiftView instance;

	public Transform self;
	/// <summary>
	/// Slots that item icons are parented to; ShowLittleGift moves slot i to littlePos[i], so
	/// littlePos needs at least as many entries as this array.
	/// </summary>
	public Transform[] giftTrans;
	public GiftViewItem giftItem;
	public UILabel priceLable;
	public UISprite titleSprite;
	public UIAtlas menuCommonAtlas;
	public UIAtlas headIconAtlas;
	public UIAtlas giftAtlas;
	public UISprite buttonLableSprite;
	public GameObject bigGiftBG;
	public GameObject littleGiftBg;
	public Vector3[] littlePos;
	public GameObject buyButton;
	public Vector3 littleGiftButtonPos;
	public UIButton freeBuyButton;
	public string freeSpriteName;
	public UISprite freePriceObjOnButton;
	public GameObject getSprite;
	private string priceTxt;
	public UILabel buyLable;
	public UILabel timeLable;

	/// <summary>
	/// Captured in Start, so countdownTime measures elapsed seconds from here, not from the moment
	/// the free layout is shown.
	/// </summary>
	private System.DateTime firstTime;
	private List<GiftViewItem> giftItemList = new List<GiftViewItem>();

	/// <summary>
	/// Set by ShowLittleGift and read by ShowPanelSprite to hide each icon's bg child, so the title
	/// check has to run before the icons are built.
	/// </summary>
	private bool isFreeGift = false;

	public GiftType giftType = GiftType.NONE;
	public string freeGiftSpriteTitleName = "chaozhilibao";
	public string oilGiftSpriteTitleName = "chaozhilibao";
	public string timeGiftSpriteTitleName = "chaozhilibao";
	public string speedGiftSpriteTitleName = "chaozhilibao";

	private DataGiftVO giftVO = null;
	/// <summary>
	/// Press lock shared by OnClickSure and OnClickReturn; only the purchase callbacks set it back
	/// to true.
	/// </summary>
	private bool isButtonCanPress = true;

	/// <summary>
	/// Seconds the free offer stays up; with 300 and 75.5 s elapsed, curTime becomes 224.5.
	/// </summary>
	public float timeMax = 300f;
	private float curTime = 0;
	public string timeTxt = "{0}分{1}秒{2}毫秒";

	/// <summary>
	/// Only ShowLittleGift turns this on, so the paid layout does not run the countdown.
	/// </summary>
	private bool isCountDownAllowed = false;

	void Awake () {
		instance = this;
	}

	void Start () {
		curTime = timeMax;
		firstTime = System.DateTime.Now;
	}

	protected override void OnUpdate () {
		base.OnUpdate ();
		countdownTime();
	}

	public void ShowPanelSprite () {
		// Builds one icon per gift entry, capped by the slot count: 5 entries with 3 slots yield 3
		// icons and the last 2 entries are not shown.
		for (int i = 0; i < giftVO.getGiftItem.Length; i++) {
			if(i >= giftTrans.Length){
				break;
			}
			GameObject itemObj = Instantiate(giftItem.giftSelf) as GameObject;
			// Parent first, then reset scale and position so the copy sits at the slot's origin at
			// unit scale.
			itemObj.transform.parent = giftTrans[i];
			itemObj.transform.localScale = Vector3.one;
			itemObj.transform.localPosition = Vector3.zero;
			GiftViewItem item = itemObj.GetComponent<GiftViewItem>();

			item.SetGiftItem(giftVO.getGiftItem[i].spriteName, giftVO.getGiftItem[i].atlasName, giftVO.getGiftItem[i].count);
			if(isFreeGift){
				// Searched recursively because bg may sit deeper than the icon's direct children.
				Transform zhezhao = FindChildName(itemObj.transform, "bg");
				if(zhezhao != null)
					zhezhao.gameObject.SetActive(false);
			}
		}
		// priceTxt has to be set already by SetPriceTxt, which InitDataSprite calls first.
		priceLable.text = GetPriceTxt ();
	}

	/// <summary>
	/// Called back by GiftViewItem.SetGiftItem; resolves the atlas by name, then assigns atlas and
	/// sprite name together.
	/// </summary>
	public void GetItemSpriteName (UISprite _uiSprite, string _spriteName, string _atlasName) {
		ShowIcon (_uiSprite, _spriteName, _atlasName);
	}

	private void ShowIcon (UISprite itemSprite, string _spriteName, string _atlasName) {
		ShowIconFunc (itemSprite, GetAtlas (_atlasName), _spriteName);
	}

	private void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas ,string itemSpriteName){
		itemSprite.atlas = itemAtlas;
		itemSprite.spriteName = itemSpriteName;
	}

	/// <summary>
	/// Maps the atlas names stored in gift data to the inspector atlases; any other name returns
	/// null, which ShowIconFunc then assigns to the sprite.
	/// </summary>
	private UIAtlas GetAtlas (string _atlasName) {
		switch (_atlasName) {
		case "MenuCommon":
			return menuCommonAtlas;
		case "headIcon":
			return headIconAtlas;
		case "menuGiftAltas":
			return giftAtlas;
		}
		return null;
	}

	/// <summary>
	/// Reads sprite names from the OilView, TimeView and GameView singletons, so the matching view
	/// must exist; an unknown id returns an empty string.
	/// </summary>
	public string GetItemSpriteName (int _itemId) {
		switch (_itemId) {
		case DataItemID.oilGreen:
			return OilView.instance.greenOilSpriteName;
		case DataItemID.oilBlue:
			return OilView.instance.blueOilSpriteName;
		case DataItemID.oilRed:
			return OilView.instance.redOilSpriteName;
		case DataItemID.time:
			return TimeView.instance.timeSpriteName;
		case DataItemID.time1:
			return TimeView.instance.time1SpriteName;
		case DataItemID.time2:
			return TimeView.instance.time2SpriteName;
		case DataItemID.speedupItem:
			return GameView.instance.speedItemSpriteName;
		}
		return "";
	}

	public void SetTitleSprite (string _spriteName) {
		titleSprite.spriteName = _spriteName;
	}

	private void ChangeGetButtonLableSprite () {
		UILocalData.SetPayButton(ButtonType.立即领取, null, buttonLableSprite);
	}

	/// <summary>
	/// Switches to the small free layout: swaps backgrounds, moves the slots and buy button, puts
	/// the free sprite on the button, hides the buy label and get sprite, starts the countdown and
	/// flags the gift as free.
	/// </summary>
	private void ShowLittleGift () {
		bigGiftBG.SetActive (false);
		littleGiftBg.SetActive (true);
		
		isCountDownAllowed = true;
		
		for (int i = 0; i < giftTrans.Length; i++) {
			giftTrans[i].localPosition = littlePos[i];
		}
		
		buyButton.transform.localPosition = littleGiftButtonPos;
		// Both the tween target and the button's normalSprite get the free sprite, so the button's
		// state transitions return to it rather than to the previous sprite.
		freeBuyButton.tweenTarget.GetComponent<UISprite> ().spriteName = freeSpriteName;
		freeBuyButton.tweenTarget.GetComponent<UISprite> ().MakePixelPerfect();
		freeBuyButton.normalSprite = freeSpriteName;
		buyLable.gameObject.SetActive (false);
		getSprite.SetActive (false);
		freePriceObjOnButton.gameObject.SetActive (true);
		isFreeGift = true;
	}

	/// <summary>
	/// Depth-first search: checks direct children by name first, then recurses into each child in
	/// order and returns the first match, or null when none is found; matches found below the first
	/// level are logged.
	/// </summary>
	Transform FindChildName (Transform _trans, string _name) {
		if (_trans.FindChild (_name) != null)
			return _trans.FindChild (_name).transform;
		else {
			if(_trans.childCount > 0){
			for (int i = 0; i < _trans.childCount; i++) {
				Transform temp = FindChildName(_trans.GetChild(i), _name);
				if(temp != null) {
					Debug.LogWarning(temp.gameObject.name);
					return temp;
				}
			}
			return null;
			}
			else
				return null;
		}
	}

////////////////////接口函数///////////////////////
	public void InitDataSprite (int _giftId, GiftType _giftType) {
		// Order matters: giftVO must be loaded before price and icons, and CheckTitleSprite must
		// run before ShowPanelSprite so isFreeGift is already set.
		SetData (_giftId);
		SetPriceTxt ();
		giftType = _giftType;
		CheckTitleSprite ();
		ShowPanelSprite ();
		
		ChangeGetButtonLableSprite ();
	}

	/// <summary>
	/// All three gift types share one rule: the free title and layout appear only while the
	/// freeGift first-buy value is 0 and free payment is not skipped; NONE changes nothing.
	/// </summary>
	public void CheckTitleSprite () {
		switch (giftType) {
		case GiftType.NONE:
			break;
		case GiftType.OIL:
			if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment()){
				SetTitleSprite(freeGiftSpriteTitleName);
				ShowLittleGift();
			} else
				SetTitleSprite(oilGiftSpriteTitleName);
			break;
		case GiftType.SPEED:
			if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment()){
				SetTitleSprite(freeGiftSpriteTitleName);
				ShowLittleGift();
			} else
				SetTitleSprite(speedGiftSpriteTitleName);
			break;
		case GiftType.TIME:
			if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment()){
				SetTitleSprite(freeGiftSpriteTitleName);
				ShowLittleGift();
			} else
				SetTitleSprite(timeGiftSpriteTitleName);
			break;
		}
	}

	private void SetData (int _id) {
		giftVO = DataCenter.GetGiftList (_id);
	}

	public DataGiftVO GetData () {
		return giftVO;
	}

	private void SetPriceTxt() {
		// Same free condition as the title; the free branch uses charge item 26 with the free
		// price text, the paid branch charge item 29 with the normal price text.
		if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment()) {
			priceTxt = GetData().priceTxtFree;
			UILocalData.SetButtonAdvanceTxt(buyLable, PaymentManager.instance.getChargeItem(26).money, "购买只要{0}元", true);
		}
		else{
			UILocalData.SetButtonAdvanceTxt(buyLable, PaymentManager.instance.getChargeItem(29).money, "购买当前礼包需要{0}元", true);
			priceTxt = GetData().priceTxt;
		}
	}

	private string GetPriceTxt () {
		return priceTxt;
	}

	/// <summary>
	/// Locks both buttons before starting the purchase, so repeated taps while the SDK call is
	/// pending are ignored.
	/// </summary>
	public void OnClickSure () {
		if (!isButtonCanPress)
			return;
		isButtonCanPress = false;
		switch (giftType) {
		case GiftType.OIL:
			BuyOil();
			break;
		case GiftType.SPEED:
			BuySpeed();
			break;
		case GiftType.TIME:
			BuyTime();
			break;
		}
	}

	/// <summary>
	/// Blocked while a purchase is pending; otherwise restores the calling view for the gift type
	/// and closes this one. Countdown expiry also comes through here.
	/// </summary>
	public void OnClickReturn () {
		if (!isButtonCanPress)
			return;
		isButtonCanPress = false;
		switch (giftType) {
		case GiftType.OIL:
			OilReturn();
			break;
		case GiftType.SPEED:
			SpeedReturn();
			break;
		case GiftType.TIME:
			TimeReturn();
			break;
		}
		UIManager.CloseView("GiftView");
	}

	public void AddItem () {
		string giftString = "恭喜你获得:\n";
		// For each entry, fragment items raise a notification, the count is added to the item
		// store, and a line with the item name and count is appended to the summary alert.
		for (int i = 0; i < giftVO.getGiftItem.Length; i++) {
			//添加碎片道具成功通知
			if(DataItemCenter.CheckItemTag(giftVO.getGiftItem[i].itemId, "fragment")) {
				UILocalData.SetNewFragment(giftVO.getGiftItem[i].itemId, giftVO.getGiftItem[i].count);
			}
			DataItemCenter.AddItemCount(giftVO.getGiftItem[i].itemId, int.Parse(giftVO.getGiftItem[i].count.ToString()));
			giftString += DataItemCenter.GetItem(giftVO.getGiftItem[i].itemId).name + "×" + giftVO.getGiftItem[i].count + "\n";
		}
		
		UIManager.instance.ShowAlertTip(giftString);
	}
	
	/// <summary>
	/// Buys the free or paid oil pack under the same free condition as the title and price;
	/// OnCallOil receives the SDK result.
	/// </summary>
	public void BuyOil() {
		if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment())
			SDKBuy.instance.ItemBuy(BigGift.OIL_GIFT_FREE, new SDKBuyHandle (OnCallOil), PayPos.Petrol);
		else
			SDKBuy.instance.ItemBuy(BigGift.OIL_GIFT, new SDKBuyHandle (OnCallOil),PayPos.Petrol);
	}

	public void OnCallOil (bool _isSucceed) {
		if (_isSucceed) {
			Debug.LogError ("buyOil");
			// Marking the free gift as taken makes every later free check in these views choose
			// the paid pack.
			DataItemCenter.SetFirstBuy("freeGift", 1);

			AddItem ();
			UIManager.CloseView("GiftView");
			// OilView hid itself when it opened this view; reactivating it and calling OnClickGoOn
			// spends the oil just granted.
			OilView.instance.gameObject.SetActive (true);

			OilView.instance.OnClickGoOn ();
		}
		// Runs on both success and failure, so after a failed purchase the player can press again.
		isButtonCanPress = true;
	}

	public void OilReturn () {
		// Restarts OilView's countdown, which its OnClickGoOn stopped before opening this view.
		OilView.instance.gameObject.SetActive (true);
		OilView.instance.StartCountDown ();
	}

	public void BuySpeed() {
		if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment())
			SDKBuy.instance.ItemBuy(BigGift.SPEED_GIFT_FREE, new SDKBuyHandle (OnCallSpeed),PayPos.Petrol);
		else
			SDKBuy.instance.ItemBuy(BigGift.SPEED_GIFT, new SDKBuyHandle (OnCallSpeed),PayPos.Petrol);
	}
	
	public void OnCallSpeed (bool _isSucceed) {
		if (_isSucceed) {
			Debug.LogError ("buySpeed");
			DataItemCenter.SetFirstBuy("freeGift", 1);
			AddItem ();
			UIManager.CloseView("GiftView");
			// Unpauses the game before re-enabling the speed and pause buttons and triggering the
			// speedup.
			PortMgr.portGame.PauseManager_SetPause (false);
			GameView.instance.SetSpeedButtonOpen();
			GameView.instance.OnSpeedupClick ();
			GameView.instance.PauseButtonEnable();
		}
		isButtonCanPress = true;
	}
	
	public void SpeedReturn () {
		PortMgr.portGame.PauseManager_SetPause (false);
		GameView.instance.PauseButtonEnable();
		GameView.instance.SetSpeedButtonOpen();
	}



	public void BuyTime() {
		if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment()) {
			SDKBuy.instance.ItemBuy(BigGift.TIME_GIFT_FREE, new SDKBuyHandle (OnCallTime), PayPos.Petrol);
		}
		else {
			SDKBuy.instance.ItemBuy(BigGift.TIME_GIFT, new SDKBuyHandle (OnCallTime), PayPos.Petrol);
		}
	}
	
	public void OnCallTime (bool _isSucceed) {
		if (_isSucceed) {
			Debug.LogError ("buyTime");
			DataItemCenter.SetFirstBuy("freeGift", 1);
			AddItem ();
			UIManager.CloseView("GiftView");
			// Same hand-back as the oil path: show TimeView again and let it spend the granted
			// item.
			TimeView.instance.gameObject.SetActive (true);
			TimeView.instance.OnClickGoOn();
		}
		isButtonCanPress = true;
	}
	
	public void TimeReturn () {
		TimeView.instance.gameObject.SetActive (true);
		TimeView.instance.StartCountDown ();
	}

	void countdownTime () {
		if (!isCountDownAllowed)
			return;
		// Uses wall-clock DateTime, so time keeps passing even while the game is paused.
		curTime = timeMax - (float)(System.DateTime.Now - firstTime).TotalSeconds;
		if (curTime <= 0) {
			// Expiry takes the return path; once the press lock is down, later frames that reach
			// here return early inside OnClickReturn.
			OnClickReturn ();
		}
		// With curTime 224.5, mm is 3 and ss is 44 (224.5 minus 180 is 44.5, truncated).
		int mm = (int)(curTime/60);
		int ss = (int)(curTime - mm * 60);
		// The third field is the fraction of a second in milliseconds: a remaining 0.5 s shows as 500.
		int ms= (int)((curTime - mm * 60 - ss) * 1000);
		timeLable.text = string.Format(timeTxt, mm, ss, ms);
	}

}
