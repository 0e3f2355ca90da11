/*
 * Offers the player one oil item, with a short real-time countdown that declines the offer when it
 * reaches zero. Each Update measures real elapsed time, moves the guide hand, counts down and
 * redraws the timer fill. OnClickGoOn stops the timer and spends the best oil in stock; with none,
 * it opens GiftView and hides itself, and GiftView later reactivates this view and either resumes
 * the timer or calls OnClickGoOn again. Results go to the game through
 * PortMgr.portGame.LevelEndBuy.
 */
using UnityEngine;


public class OilView : BaseTweenView{
	public static OilView instance;

	/// <summary>
	/// Seconds of real time before the offer auto-declines; also the divisor for the timer fill.
	/// </summary>
	public float countdownTime = 2f;
	private float curTime = 0;
	private float lastTime = 0;
	/// <summary>
	/// Real seconds since the previous frame, computed once per Update and shared by the countdown
	/// and the hand animation.
	/// </summary>
	private float localUpdateTime = 0;
	
	private bool stopCountTime = false;
	

	public UISprite frameSpriteForTime;
	public UISprite oilSprite;
	public GameObject useButton;
	public UILabel countLable;

	private int greenOilCount = 0;
	private int blueOilCount = 0;
	private int redOilCount = 0;
	
	public string greenOilSpriteName;
	public string redOilSpriteName;
	public string blueOilSpriteName;
	/// <summary>
	/// 1 blue, 2 red, 0 green, -1 none, as chosen by GetOil.
	/// </summary>
	private int curOil = -1;
	public UIAtlas giftAtlas;
	
	public Vector3 spriteMoveStartPos;
	public Vector3 spriteMoveEndPos;
	public Vector2 spriteScaleSize;
	
	public float UIMoveAvatarGap = 1.6f;
	
	public GameObject hand;
	public UISprite handSprite;
	public string upHandSpriteName;
	public string downHandSpriteName;
	private bool isHandTouch = false;
	private Vector3 handLocalPosition = new Vector3();
	public float changeHandTime = 0.5f;
	private float curHandTime = 0f;
	private GameObject handFollowGameObject = null;

	void Awake()
    {
		instance = this;
	}
	
	void Start () {
		SetCurTime ();
		ShowPanel ();
	}
	
	void Update () {
		HandInUpdate ();
		
		// Must run before CountDown so it uses this frame's delta; HandInUpdate above still sees
		// the previous frame's value. realtimeSinceStartup ignores Time.timeScale, so pausing does
		// not freeze the timer.
		SetLocalUpdateTime ();
		if (CountDown())
		{
			OnClickReturn();
		}
		SetCountDownSprite();
	}
	
	public void ShowPanel () {
		// The guide hand points at the use button only while the free gift has not been taken.
		if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0)
		{
			StartTouch(useButton);
		}
		else
		{
			CloseHandTouch();

		}
		GetOil ();
		// Any curOil other than 0, 1 or 2, which means -1 with nothing in stock, shows the green
		// sprite and count.
		switch (curOil) {
		case 0:
			SetOilSprite(greenOilSpriteName);
			SetOilTxt(greenOilCount);
			break;
		case 2:
			SetOilSprite(redOilSpriteName);
			SetOilTxt(redOilCount);
			break;
		case 1:
			SetOilSprite (blueOilSpriteName);
			SetOilTxt(blueOilCount);
			break;
		default:
			SetOilSprite(greenOilSpriteName);
			SetOilTxt(greenOilCount);
			break;
		}
	}

	private void SetOilSprite (string _spriteName) {
		oilSprite.spriteName = _spriteName;
	}

	private void SetOilTxt (int _count) {
		countLable.text = "当前拥有" + _count + "个";
	}
	
	public void OnClickReturn () {
        PortMgr.portGame.LevelEndBuy(false, 0f);
		UIManager.CloseView ("OilView");
	}
	
	public void SetCountDownSprite () {
		// Fill is the remaining fraction: 1.5 s left of 2 s gives 0.75; zero or negative time
		// shows an empty fill.
		if (curTime <= 0)
			frameSpriteForTime.fillAmount = 0;
		else
			frameSpriteForTime.fillAmount = curTime / countdownTime;
	}
	
	private void SetCurTime () {
		curTime = countdownTime;
		lastTime = Time.realtimeSinceStartup;
	}
	
	private void SetLocalUpdateTime () {
		localUpdateTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
	}
	
	public void StartCountDown() {
		stopCountTime = false;
		// 隐藏期间没有Update，从现在重新计时
		lastTime = Time.realtimeSinceStartup;
	}
	
	private void StopCountDown() {
		stopCountTime = true;
	}
	
	private bool CountDown () {
		if (stopCountTime)
			return false;
		
		curTime -= localUpdateTime;
		
		if (curTime > 0)
			return false;
		else
			return true;
	}
	
	private void GetOilCount () {
		greenOilCount = DataItemCenter.GetItemCount (DataItemID.oilGreen);
		blueOilCount = DataItemCenter.GetItemCount (DataItemID.oilBlue);
		redOilCount = DataItemCenter.GetItemCount (DataItemID.oilRed);
	}
	
	
	/// <summary>
	/// Priority is blue, then red, then green, whatever the counts: 1 blue and 5 green picks blue.
	/// Returns that count, or 0 with curOil -1 when all are empty.
	/// </summary>
	private int GetOil () {
		GetOilCount ();
		if (blueOilCount > 0) {
			curOil = 1;
			return blueOilCount;
		} else if (redOilCount > 0) {
			curOil = 2;
			return redOilCount;
		} else if (greenOilCount > 0) {
			curOil = 0;
			return greenOilCount;
		} else {
			curOil = -1;
			return 0;
		}
	}
	
	/// <summary>
	/// With no oil it opens GiftView (2002 for the free pack, 2001 for the paid one) and hides
	/// itself rather than closing, so GiftView can bring it back; otherwise it spends the chosen
	/// oil, reports that item's data value to the level, plays the matching tip animation and
	/// closes.
	/// </summary>
	public void UseOil (int _useCount) {
		switch (curOil) {
		case -1:
			UIManager.OpenView("GiftView", "OilView");
			if(DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment())
				GiftView.instance.InitDataSprite(2002, GiftType.OIL);
			else
				GiftView.instance.InitDataSprite(2001, GiftType.OIL);
			gameObject.SetActive(false);
			break;
		case 0:
			greenOilCount -= _useCount;
			DataItemCenter.UseItem (DataItemID.oilGreen, _useCount);
            PortMgr.portGame.LevelEndBuy(true, DataCenter.GetDataItemInt(DataItemID.oilGreen));
			PublicSetViewMovie ("nengliang1");
			UIManager.CloseView("OilView");
			break;
		case 2:
			redOilCount -= _useCount;
			DataItemCenter.UseItem (DataItemID.oilRed, _useCount);
            PortMgr.portGame.LevelEndBuy(true, DataCenter.GetDataItemInt(DataItemID.oilRed));
			PublicSetViewMovie ("nengliang2");
			UIManager.CloseView("OilView");
			break;
		case 1:
			blueOilCount -= _useCount;
			DataItemCenter.UseItem (DataItemID.oilBlue, _useCount);
            PortMgr.portGame.LevelEndBuy(true, DataCenter.GetDataItemInt(DataItemID.oilBlue));
			PublicSetViewMovie("nengliang3");
			UIManager.CloseView("OilView");
			break;
		}
	}
	
	
	public void PublicSetViewMovie (string _spriteName) {
		GameView.instance.RepeatTip (spriteMoveStartPos, spriteMoveEndPos, spriteScaleSize, _spriteName, giftAtlas);
	}

	public void OnClickGoOn () {
		// Stops the timer first so it stays frozen while GiftView is open; GetOil refreshes curOil
		// before UseOil reads it.
		StopCountDown ();
		GetOil ();
		UseOil (1);
	}

	/// <summary>
	/// Places the hand on the target's world position, shows it and starts the sprite flipping.
	/// </summary>
	public void StartTouch(GameObject _obj)
	{
		SetHandFollowGameObject (_obj);
		Vector3 followPos = _obj.transform.position;
		SetHandLocalPosition (followPos);
		hand.transform.position = handLocalPosition;
		ShowHand ();
		OpenHandTouch ();
	}

	public void EndTouch()
	{
		SetHandLocalPosition (Vector3.zero);
		hand.transform.position = handLocalPosition;
		HideHand ();
		CloseHandTouch ();
		FreeHandFollowGameobject ();
	}

	private void ShowHand()
	{
		hand.SetActive (true);
	}

	private void HideHand()
	{
		hand.SetActive (false);
	}

	private void OpenHandTouch()
	{
		isHandTouch = true;
	}

	private void CloseHandTouch()
	{
		isHandTouch = false;
	}

	public void SetHandLocalPosition(Vector3 _pos)
	{
		handLocalPosition = _pos;
	}

	public Vector3 GetHandLocalPosition()
	{
		return handLocalPosition;
	}

	private void ChangeHandSprite()
	{
		if (handSprite.spriteName == upHandSpriteName) {
			handSprite.spriteName = downHandSpriteName;
		} else {
			handSprite.spriteName = upHandSpriteName;
		}
	}

	/// <summary>
	/// Returns true once changeHandTime seconds have built up and resets the total; with 0.5 s the
	/// sprite flips about twice a second.
	/// </summary>
	private bool CheckHandTime()
	{
		if(curHandTime >= changeHandTime)
		{
			curHandTime = 0f;
			return true;
		}
		else
		{
			return false;
		}
	}

	private void MainHandTouch()
	{
		if (!isHandTouch)
			return;
		// Builds up real time rather than frames, so the flip rate does not depend on frame rate.
		curHandTime += localUpdateTime;
		if (CheckHandTime()) {
			ChangeHandSprite();
		}
		
		hand.transform.position = handFollowGameObject.transform.position;

	}

	private void SetHandFollowGameObject(GameObject _obj)
	{
		handFollowGameObject = _obj;
	}

	private void FreeHandFollowGameobject()
	{
		handFollowGameObject = null;
	}

	private void HandInUpdate()
	{
		if (!isHandTouch)
			return;
		MainHandTouch ();

		// Overwrites the position set in MainHandTouch with the use button's position each frame.
		hand.transform.position = useButton.transform.position;
	}
}
