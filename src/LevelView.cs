/*
 * Drives the level-select map screen. It builds one site record per configured level and scrolls
 * the map so the chosen level sits at a reference point. Each frame it pulls level icons, cup
 * icons and path dots from pools, or returns them, as sites cross a horizontal window around the
 * scroll position. The ClickType property is the single input lock: IsNoneClick claims it for one
 * action, and finishing entry or refusing a click resets it to None; its setter also starts or
 * stops the speaker sound. A camera rides a spline forward on show and backward on hide, stepped
 * in OnUpdate by cameraState and persentSpline. The end of the entry path starts the push
 * sequence, which the rival, cup-hand and list-move steps advance through PushManager.NextPush.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelView: BaseTweenView
{
	//================================通用===========================
	// 单例对象
	public static LevelView instance;
	/// <summary>
	/// Placed on the map point at index levelMax in InitSiteList, and toggled by ShowHand, HideHand
	/// and ShowLevelViewInfo.
	/// </summary>
	public GameObject levelMaxParticle;
	public float showStarDelay = 0f;
	/// <summary>
	/// Format string whose {0} is filled with the clicked level id when OnClickLevel refuses a
	/// level beyond levelMax + 1.
	/// </summary>
	public string advanceShowCurLevel = "第{0}关还未开启，请不要着急哟！";
	private int tempLevel = -1;
	//==========================体力列表===========================
	public int maxStar; // 最大星星数
	public UINum physical; // 体力值
	
	public GameObject timeObj; // 时间Obj
	public UINum minute_Num; // 分数显示
	public UINum second_Num; // 秒数显示
	
	public UINum fullPhysical; // 体力已满obj
	
	/// <summary>
	/// Shown only while GetPhysicalEverFull is true; the countdown and both counters are then
	/// hidden.
	/// </summary>
	public GameObject maxPhysical; // 体力cunt，设置读秒隐藏
	//========================================================
	public TweenPosition[] topBar; // 列表动画集合
	// 信息界面相关
	private GameObject infoViewGameObject; // 保存跳转界面
	//===========================内容================================
	private LevelViewClickType clickType; // 点击类型
	//=============================列表相关===============================
	public GameObject scrollBoxObj; // 滑动容器Obj
	public UIScrollView scrollView; // 滑动容器
	public GameObject itemPrefab;
	/// <summary>
	/// Added to rotIconCurr once per second of UpdateItem time, and the accumulated Euler angles
	/// are not wrapped.
	/// </summary>
	public Vector3 rotIconSpeed; // 旋转角度
	private Vector3 rotIconCurr = Vector3.zero; // 旋转当前角度
	/// <summary>
	/// Read from the level_Max item count in Start, then clamped by InitSiteList to the last index
	/// of itemSiteList. It is used both as a level id and as an array index.
	/// </summary>
	private int levelMax = 0;
	/// <summary>
	/// IsEndLevelHand is true while levelMax is below this value; with 4, levelMax 3 shows the
	/// guide hand and levelMax 4 does not.
	/// </summary>
	public int endLevelHand = 4; // 在几关开启对象引导
	/// <summary>
	/// Built in InitSiteList with one entry per DataCenter.dataLevelList entry, in the same order,
	/// so index i and the site's level id need not be equal.
	/// </summary>
	private LevelViewItemSite[] itemSiteList;
	//===========================skr对手部分================================
	public GameObject RivalObj;
	public TweenPosition twPosRival;
	public UISprite rivalIcon;
	/// <summary>
	/// Rival's current level id, loaded from saved data in InitRival; MoveRival increments it one
	/// level at a time toward the target.
	/// </summary>
	public int curLevelIdRival = 1; // skr移动的关卡id，准备移动终点
	public int defLevelRival = 1; // skr默认的关卡id，当不存在时，skr默认显示当前关卡
	/// <summary>
	/// Target level remembered by MoveRival so that TwMoveRival can call it again with the same
	/// goal.
	/// </summary>
	public int nextLevelRival = 1;
	public string RivalSpriteName = "DuiZhangXiong";
	/// <summary>
	/// Absolute local y written into the rival's position, not an offset added to it.
	/// </summary>
	public float rivalUpValue = 1f; // skr的y位置在current关卡的时候，所调的高度值
	//============================关卡列表相关===============================
	public Transform showPoint; // y参考点 用作微调关卡列表向左移
	/// <summary>
	/// Copied into the SpringPanel by MoveList only; ShowInMiddle keeps whatever strength the panel
	/// already has.
	/// </summary>
	public float strength = 1; // 作用速度，二阶，值越大，速度越快
	/// <summary>
	/// Upper clamp for the list's target x.
	/// </summary>
	public float maxMove = 1; // 作用加速度，
	/// <summary>
	/// Lower clamp for the list's target x, recomputed from the list reference points on every
	/// move.
	/// </summary>
	private float minMove; // 最大移动量
	public Transform levelList; // 关卡列表，用于向左移动
	public Transform listSiteLeft; // 当前列表有多长的参考点
	public Transform listSiteRight; // 当前列表有多长的参考点
	//===============================================================
	public string levelTagNormal = "normalLevelTag"; // 默认关卡标签
	public string levelTagMax = "maxLevelTag"; // 某些关卡里的特殊关卡
	//==============================杯赛相关===================================
	public GameObject cupItemPrefab;
	//===============================关卡路径相关===============================
	public int separateCount = 5; // 将两关的路劲分为几段
	/// <summary>
	/// Clamped to 0..0.5 in ShowPoint. With 0.2, the dots sit at 0.3, 0.5 and 0.7 of the way
	/// between two sites.
	/// </summary>
	public float starPointCutDistance = 0.2f; // 移动后剩余的关卡之间的间隔比例
	public GameObject pointPrefab; // 关卡间路径实例化物体
	/// <summary>
	/// Inactive dot transforms waiting for reuse; GetPoint takes from the end and ReturnPoint
	/// appends.
	/// </summary>
	public List<Transform> pointPool = new List<Transform>();
	//==============================背景相关===============================
	public LevelViewBG[] bgList; // 需要移动的背景列表
	//=============================== top UI===============================
	public UINum money;
	public UINum diamond;
	public UINum star;
	public UINum tili;

	//=============================镜头相关===============================
	public SplineController spline;
	public Transform myCamera;
	private bool starMoviePlay = false;

	//=============================引导手指相关===============================
	public string upHand;
	public string downHand;
	public UISprite handSprite;
	public Transform handOriginalParent;

	/// <summary>
	/// 0 means the camera runs the entry path, 2 means it runs the exit path, and any other value
	/// (initially -1) leaves the camera alone.
	/// </summary>
	private int cameraState = -1;
	/// <summary>
	/// Spline parameter, advanced or reversed by addPersent per second. With the default 0.01, a
	/// full pass takes 100 seconds.
	/// </summary>
	private float persentSpline = -1f;
	public float addPersent = 0.01f;

	/// <summary>
	/// Cleared in EventCameraIn and never set again, so the push sequence starts once per view
	/// instance even if the camera re-enters.
	/// </summary>
	private bool isCameraJustIn = true; // 用于判断是否是满足显示需求的相机

	/// <summary>
	/// Seconds since the hand sprite last swapped; ChangeHand resets it and HideHand zeroes it.
	/// </summary>
	public float curTimeHand = 0f;
	private bool isHandTouchStart = false;
	public float changeHandTime = 1f;
	public float showHandDelayTime = 1.5f;
	//------------引导内容------------
	private Vector3 handTouchPos = Vector3.zero;
	public bool isCupCanTouch = false;
	//==============================VIP相关===============================
	public UILabel vipNum;
	public GameObject vipObj;
	private int vipUpdateCont = 0;
	//==============================礼包相关===============================
	public GameObject giftButton;
	//===========================小喇叭相关================================
	public GameObject speaker; // 小喇叭
	/// <summary>
	/// Start compares each entry with levelMax; the first match enables the speaker.
	/// </summary>
	public int[] showSpeakerLevel; // 显示小喇叭的关卡
	public TweenPosition speakerTWP; // 小喇叭动画
	/// <summary>
	/// Gift data chosen by ShowSpeaker and handed to LittleGiftView when the speaker is clicked.
	/// </summary>
	private DataGiftVO littleGiftVO = null;
	private bool isFreeGift = false;
	/// <summary>
	/// True only after Start matched a level and ShowSpeaker found a gift; it gates the speaker
	/// tween in hideTopBar and ShowTopBar.
	/// </summary>
	private bool isSpeakOpen = false;
	/// <summary>
	/// Tracks whether the looping speaker sound is playing, so that start and stop calls stay
	/// paired across the setter, the top-bar methods and closing.
	/// </summary>
	private bool isSoundPlay = false;
	//===============================================================
	#region 父类方法

	protected override void ShowTweenStart()
	{
		base.ShowTweenStart();
		cameraState = 0;
		InitCameraAni();
		ShowCurrency();
	}

	/// <summary>
	/// Only a Back close rewinds the camera; the other close types leave it where it is.
	/// </summary>
	protected override void HideTween()
	{
		base.HideTween();
		if (ClickType == LevelViewClickType.Back)
		{
			cameraState = 2;
			InitCameraAni();
		}
	}

	/// <summary>
	/// Stops the speaker sound before the view closes. For any close type except Start it reopens
	/// SelectView first; a Start close has already gone to the game from CloseView.
	/// </summary>
	protected override void HideTweenEnd()
	{
		base.HideTweenEnd();
		if (isSoundPlay)
		{
			PortMgr.portSound.StopFx(SndIdMenu.UI_Sound_小喇叭);
			isSoundPlay = false;
		}
		HideItemIcon();
		if (ClickType != LevelViewClickType.Start)
		{
			UIManager.OpenView("SelectView", "LevelView");
		}
		UIManager.CloseView("LevelView");
	}
	// 体力和倒计时相关
	public void ShowPhysicalValueTime()
	{
		if (!PhysicalSystem.instance.GetPhysicalEverFull())
		{
			maxPhysical.SetActive(false);
			if (PhysicalSystem.instance.GetPhysicalValue() < 100)
			{
				timeObj.SetActive(true);
				tili.gameObject.SetActive(true);
				fullPhysical.gameObject.SetActive(false);
				int _physicalValue = PhysicalSystem.instance.GetPhysicalValue();
				tili.SetValue(_physicalValue);
				int _time = PhysicalSystem.instance.GetPhysicalTimeForOne();
				minute_Num.SetValue(_time / 60);
				second_Num.SetValue(_time % 60);
			}
			else
			{
				int _physicalValue = PhysicalSystem.instance.GetPhysicalValue();
				timeObj.SetActive(false);
				tili.gameObject.SetActive(false);
				fullPhysical.gameObject.SetActive(true);
				fullPhysical.SetValue(_physicalValue);
			}
		}
		else
		{
			timeObj.SetActive(false);
			tili.gameObject.SetActive(false);
			fullPhysical.gameObject.SetActive(false);
			maxPhysical.SetActive(true);
		}
	}
	//OnBack函数
	protected override void OnBack()
	{
		base.OnBack();
		OnClickBack(); // 运行后退
	}

	public void ShowCurrencyPublic()
	{
		ShowCurrency();
	}
	// 展示货币
	private void ShowCurrency()
	{
		diamond.SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
		money.SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
		star.SetValue(DataItemCenter.GetItemCount(DataItemID.level_Star));
	}

	/// <summary>
	/// The listener added here is removed in OnDestroy; both must use the same handler so the
	/// dispatcher drops its reference.
	/// </summary>
	private void Awake()
	{
		instance = this;
		GameEventDispatcher.addListener ("ItemCountChangeEvent", RefreshCurrencyLabel); // 监听更新钱币事件
	}

	private void OnDestroy ()
	{
		GameEventDispatcher.removeListener ("ItemCountChangeEvent", RefreshCurrencyLabel);
	}

	// 刷新钱币事件
	private void RefreshCurrencyLabel (object sender, GameEvent evt)
	{
		ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
		if (e.itemId == ItemID.Money || e.itemId == ItemID.BlingStone)
		{
			ShowCurrency ();
			ShowLotteryCount();
		}
		else if ((int) e.itemId == 803)
		{
			// VIP等级更新
			UpdateVipNUm();
		}
	}

	/// <summary>
	/// Order matters here. levelMax must be read before InitPassCup and InitSiteList. InitSiteList
	/// must run before the rival, background and scrolling steps, because they index itemSiteList
	/// or read listSiteRight, which it sets. Scrolling stays disabled until EndLevelViewPush.
	/// </summary>
	private void Start ()
	{
		ClickType = LevelViewClickType.Push;
		levelMax = DataItemCenter.GetItemCount(DataItemID.level_Max);
		InitPassCup (); // 初始化之前已经开启的杯赛
		// 镜头相关
		SetupSpline ();
		myCamera.position = spline.getPointAtTime(0f);
		//关卡列表相关
		InitSiteList ();
		//skr相关
		InitRival ();
		//背景相关
		InitBG ();
		// 关卡列表滑入
		ShowTweenInvoke ();
		// 自动移动关卡数列表
		ShowInMiddle ();
		// 设置skr坐标
		SetRivalDefPos (); // skr
		scrollView.enabled = false;
		ShowLotteryCount();
		RefreshFirstGiftBtn();
		// Stops at the first entry equal to levelMax, so ShowSpeaker runs at most once per view.
		for (int i = 0; i < showSpeakerLevel.Length; ++i)
		{
			if (showSpeakerLevel[i] == levelMax)
			{
				isSpeakOpen = true;
				ShowSpeaker();
				break;
			}
		}
		UpdateVipNUm();
	}

	/// <summary>
	/// Counters, lottery badge, icon pooling, parallax and camera are all stepped here each frame.
	/// </summary>
	protected override void OnUpdate ()
	{
		ShowPhysicalValueTime(); // 体力相关
		UpdateItem(); // logo显示逻辑
		UpdateBG(); // 背景显示逻辑
		GetSuperTimesFree(); // 抽奖
		CameraComeInAni(); // 镜头移动
		CameraGoOutAni();
		#region 引导手势漂浮显示动画
		// The hand animation runs only between ShowHand and HideHand.
		if (!isHandTouchStart)
			return;
		curTimeHand += Time.deltaTime;
		ChangeHand(handSprite, ref curTimeHand, Vector3.zero); // 显示关卡引导
		#endregion
	}
	#endregion
	#region 界面关闭方法
	//重写关闭界面内容 这里供外部使用， 内部直接使用hidentween函数
	public void CloseView (LevelViewClickType type)
	{
		ClickType = type;
		if (ClickType == LevelViewClickType.None)
		{
			return;	
		}
		HideTween ();
		if (ClickType == LevelViewClickType.Start)
		{
			GameDataManager.setVal (G_DataType.SelectStageView, 0);
			Loader.GotoGame ();
		}
	}
	#endregion
	#region 是否点击判断方法
	// 判断是否已经发生点击
	public bool IsNoneClick (LevelViewClickType type)
	{
		if (ClickType != LevelViewClickType.None)
		{
			return true;
		}
		ClickType = type;
		return false;
	}
	#endregion
	// 隐藏界面内容
	private void hideTopBar()
	{
		cameraState = 2;
		InitCameraAni();
		for (int i = 0; i < topBar.Length; i++) {
			topBar[i].PlayReverse();
		}
		// 小喇叭
		if (isSpeakOpen && speaker.activeSelf)
		{
			speakerTWP.PlayReverse();
		}
		if (isSoundPlay)
		{
			PortMgr.portSound.StopFx(SndIdMenu.UI_Sound_小喇叭);
			isSoundPlay = false;
		}
	}
	// 展示信息界面
	private void ShowInfoView ()
	{
		infoViewGameObject.SetActive (true);
	}
	// 打开界面
	public void ShowTopBar()
	{
		cameraState = 0;
		InitCameraAni();
		for (int i = 0; i < topBar.Length; i++) {
			topBar[i].PlayForward();
		}
		if (isSpeakOpen && speaker.activeSelf)
		{
			speakerTWP.PlayForward();
		}
		if (!isSoundPlay && speaker.activeSelf)
		{
			PlaySpeakerFx();
			isSoundPlay = true;
		}
	}

	// 用于保存点击类型 ClickType属性
	public LevelViewClickType ClickType
	{
		get
		{
			return clickType;
		}
		set
		{
			clickType = value;
			if (speaker.activeSelf)
			{
				if (value == LevelViewClickType.None)
				{
					if (!isSoundPlay)
					{
						PlaySpeakerFx();
						isSoundPlay = true;
					}
				}
				else
				{
					if (isSoundPlay)
					{
						PortMgr.portSound.StopFx(SndIdMenu.UI_Sound_小喇叭);
						isSoundPlay = false;
					}
				}
			}
		}
	}
	#region 点击关卡渲染器相关
	/// <summary>
	/// Levels up to levelMax + 1 are accepted; with levelMax 5, level 6 opens and level 7 shows the
	/// tip and releases the lock. A missing star record (-1) is stored as 0 stars. The info view
	/// opens after a delay of spline.Duration.
	/// </summary>
	public void OnClickLevel(int levelId)
	{
		if (IsNoneClick(LevelViewClickType.Level))	return;
		if (levelId > levelMax + 1)
		{
			ClickType = LevelViewClickType.None;
			UIManager.instance.ShowAlertTip(string.Format(advanceShowCurLevel, levelId));
			return;
		}
		HideHand(); // 隐藏关卡引导
		UILocalData.preStars = DataItemCenter.GetLevelStar (levelId); // 星级
		if (UILocalData.preStars == -1) {
			UILocalData.preStars = 0;
		}
		UILocalData.preGuanQia = levelId;
		hideTopBar ();// 隐藏界面内容
		Invoke ("ShowLevelViewInfo", spline.Duration); // 开始进入关卡
	}
	// 展示关卡界面方法
	public void ShowLevelViewInfo() {
		LevelInfoView levelInfoView = UIManager.OpenView ("LevelInfoView", "LevelView").GetComponent<LevelInfoView>();
		infoViewGameObject = levelInfoView.gameObject; // 信息存储GameObject
		levelInfoView.InitInfo(UILocalData.preGuanQia);
		levelInfoView.gameObject.SetActive (false);
		levelMaxParticle.SetActive(false);
		ShowInfoView (); // 展示界面内容
	}
	#endregion
	#region 右上角后退按钮
	public void OnClickBack()
	{
		if (IsNoneClick(LevelViewClickType.Back))	return;
		CloseView(LevelViewClickType.Back);
	}
	#endregion

	/// <summary>
	/// Callers turn the container off before adding or removing pooled children and turn it back on
	/// afterwards.
	/// </summary>
	private void SetScrollBox (bool active)
	{
		scrollBoxObj.SetActive (active);
	}
	// map数据初始化
	private void InitSiteList()
	{
		if (UILocalData.levelViewStarId < 0) {
			UILocalData.levelViewStarId = levelMax;
		}
		List<DataLevelVO> dataList = DataCenter.dataLevelList;
		itemSiteList = new LevelViewItemSite[dataList.Count];
		for (int i = 0; i < itemSiteList.Length; i++) {
			itemSiteList [i] = new LevelViewItemSite ();
			itemSiteList [i].levelId = dataList [i].levelId;
			itemSiteList [i].point = new Vector3 (dataList [i].mapPointX, dataList [i].mapPointY - 360);
			itemSiteList [i].cupOpen = DataItemCenter.GetCupOpen (dataList [i].levelId);
		}
		SetListSiteRight (itemSiteList[itemSiteList.Length - 1].point);
		levelMaxParticle.SetActive(true);
		levelMax = Mathf.Min(levelMax, itemSiteList.Length - 1);
		levelMaxParticle.transform.localPosition = itemSiteList[levelMax].point;
	}

	// 进入后执行操作
	public void EndLevelViewPush()
	{
		scrollView.enabled = true;
		ClickType = LevelViewClickType.None;
		if (IsEndLevelHand())
			ShowHand();
		DataItemCenter.SetFirstLevelView(levelMax);
	}
	// 是否显示关卡引导
	public bool IsEndLevelHand()
	{
		return endLevelHand > levelMax;
	}
	// 移动杯赛进度
	public void MoveCup (int levelId)
	{
		LevelViewItemSite _lvis = null;
		int ind = 0;
		for (int i = 0; i < itemSiteList.Length; i++) {
			if (itemSiteList[i].levelId == levelId) {
				ind = i;
				_lvis = itemSiteList[i];
				break;
			}
		}
		if (_lvis == null)
			return;
		SetScrollBox (false);
		_lvis.cupOpen = true;
		_lvis.cupItem = GetCupItem (ind, levelId);
		_lvis.cupItem.StartMove ();
		SetScrollBox (true);
	}
	// 初始化杯赛进度
	private void InitPassCup ()
	{
		List<DataCupVO> dataCup = DataCenter.dataCupList;
		DataCupVO _DCV;
		for (int i = 0; i < dataCup.Count; i++) { // 短循环
			_DCV = dataCup[i];
			if (levelMax > _DCV.startLevel + 1) {
				if (!DataItemCenter.GetCupOpen (_DCV.endLevel)) {
					DataItemCenter.SetCupOpen (_DCV.endLevel);
				}
				if (levelMax < _DCV.startLevel)
				{
					return;
				}
			}
		}
	}
	// 设置skr的默认初始位置
	public void SetRivalDefPos()
	{
		RivalObj.transform.localPosition = GetNextLevelPositionRival (GetRivalLevel (defLevelRival));
		CheckRivalPositionIsUp ();
	}
	/// <summary>
	/// 初始化SKR信息~
	/// </summary>
	public void InitRival()
	{
		curLevelIdRival = DataItemCenter.GetRivalLevel (defLevelRival);
		rivalIcon.spriteName = DataItemCenter.GetRivalName (RivalSpriteName);
	}

	/// <summary>
	/// 尝试用ngui进行移动
	/// </summary>
	public void TwMoveRival()
	{
		MoveRival (nextLevelRival);
	}
	/// <summary>
	/// NextLevelId:next shoot;
	/// </summary>
	public void MoveRival( int levelId )
	{
		nextLevelRival = levelId;
		if (!CheckLevelRival (levelId)) {
			curLevelIdRival ++; 
			CheckTweenRival (curLevelIdRival);
		} else {
			CheckRivalPositionIsUp ();
			PushManager.NextPush();
		}
	}
	// 如果位置与当前关卡一致，设置高度
	private void CheckRivalPositionIsUp()
	{
		if (RivalObj.transform.localPosition == itemSiteList [levelMax].point) {
			Debug.LogError ("i am in");
			RivalObj.transform.localPosition = new Vector3 (
				RivalObj.transform.localPosition.x,
				rivalUpValue,
				RivalObj.transform.localPosition.z
			);
		}
	}
	// 改变skr的名称
	public void SetRivalName( string rivalName )
	{
		DataItemCenter.SetRivalName (rivalName);
		rivalIcon.spriteName = rivalName;
	}
	// 当前skr的关卡位置
	public void SetRivalLevel( int levelId )
	{
		DataItemCenter.SetRivalLevel (levelId);
	}
	// 获取当前当前的skr关卡位置
	public int GetRivalLevel( int _defLevelId )
	{
		return DataItemCenter.GetRivalLevel (_defLevelId);
	}
	// 检测skr关卡点击关卡是否一致
	private bool CheckLevelRival( int _level )
	{
		if (curLevelIdRival == _level) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Treats level ids as 1-based, so level 1 maps to index 0.
	/// </summary>
	private Vector3 GetNextLevelPositionRival( int curLevel )
	{
		return itemSiteList [curLevel - 1].point;
	}
	// 检测是否播放动画
	private void CheckTweenRival( int _level )
	{
		twPosRival.from = RivalObj.transform.localPosition;
		twPosRival.to = GetNextLevelPositionRival (_level);
		twPosRival.ResetToBeginning ();
		twPosRival.PlayForward ();
	}

	// 关卡列表主函数
	private void UpdateItem ()
	{
		if (!isShowEnd || isHideStart)
		{
			return;
		}
		rotIconCurr += rotIconSpeed * Time.deltaTime;
		Quaternion qua = Quaternion.Euler (rotIconCurr);
		float scrollX = scrollView.transform.localPosition.x;
		LevelViewItemSite _lvis;
		for (int i = 0; i < itemSiteList.Length; i++)
		{
			_lvis = itemSiteList [i];
			if (_lvis.point.x + scrollX < -1000f || _lvis.point.x + scrollX > 2000f)
			{
				if (_lvis.isShow)
				{
					SetScrollBox (false);
					ReturnItem(_lvis.item);
					if (_lvis.cupOpen)
					{
						ReturnCupItem(_lvis.cupItem);
					}
					_lvis.isShow = false;
					HidePoint(_lvis.pointList);
					SetScrollBox (true);
				}
			}
			else
			{
				if (!_lvis.isShow)
				{
					SetScrollBox (false);
					_lvis.item = GetItem(i, _lvis.levelId);
					if (_lvis.cupOpen)
					{
						_lvis.cupItem = GetCupItem(i, _lvis.levelId);
					}
					_lvis.isShow = true;
					if (i != 0)
					{
						// Index 0 has no previous site, so it gets no path dots.
						Color tempColor = i <= levelMax ? Color.yellow : Color.white;
						ShowPoint(_lvis.pointList, itemSiteList[i-1].point, itemSiteList[i].point,tempColor);
					}
					SetScrollBox (true);
				}
				// Runs for every visible site each frame, so all unlocked icons share one
				// rotation.
				_lvis.item.SetIconRotate(i <= levelMax, qua);
			}
		}
		SetStarMovie();
	}
	// 隐藏所有关卡图标
	private void HideItemIcon ()
	{
		for (int i = 0; i < itemSiteList.Length; i++)
		{
			if (itemSiteList [i].item)
			{
				itemSiteList [i].item.HideIcon ();
			}
		}
	}
	#region 移动相关
	// 移动视图方法
	public void MoveList(int levelId)
	{
		levelId -= 1;
		minMove = (listSiteRight.localPosition.x - listSiteLeft.localPosition.x + listSiteRight.localPosition.x + 400) * -1f;
		float x = showPoint.localPosition.x - (itemSiteList[levelId].point.x + levelList.localPosition.x);
		Vector3 _pos = levelList.localPosition + new Vector3(x, 0, 0);
		_pos = new Vector3(Mathf.Clamp(_pos.x, minMove, maxMove), _pos.y, _pos.z);
		levelList.GetComponent<SpringPanel>().target = _pos;
		levelList.GetComponent<SpringPanel>().strength = strength;
		levelList.GetComponent<SpringPanel>().enabled = true;
		StartCoroutine(CheckIsMoveEnd(_pos));
	}
	/// <summary>
	/// Polls every 0.1 seconds and requires exact equality before calling OnMoveListEnd.
	/// </summary>
	private IEnumerator CheckIsMoveEnd(Vector3 _pos)
	{
		while (scrollView.transform.localPosition != _pos)
		{
			yield return new WaitForSeconds(0.1f);
		}
		OnMoveListEnd();
		yield return 1;
	}
	// 列表移动事件执行
	public void OnMoveListEnd()
	{
		Debug.LogError ("OnMoveListEnd");
		PushManager.NextPush ();
	}
	// 界面初始化自动移动至当前关卡
	public void ShowInMiddle()
	{
		int middleLevel = 0;
		if (UILocalData.preGuanQia == -999)
			middleLevel = levelMax;
		else
			middleLevel = UILocalData.preGuanQia;
		if (middleLevel >= itemSiteList.Length)
		{
			middleLevel -= 1;
		}
		minMove = (listSiteRight.localPosition.x - listSiteLeft.localPosition.x + listSiteRight.localPosition.x + 400) * -1f;
		float x = showPoint.localPosition.x - (itemSiteList[middleLevel].point.x + levelList.localPosition.x);
		Vector3 _pos = levelList.localPosition + new Vector3(x, 0, 0);
		_pos = new Vector3(Mathf.Clamp(_pos.x, minMove, maxMove), _pos.y, _pos.z);
		levelList.GetComponent<SpringPanel>().target = _pos;
		levelList.GetComponent<SpringPanel>().enabled = true;
	}
	#endregion
	#region 差值相关
	private float GetListSiteWidth ()
	{
		return listSiteRight.localPosition.x - listSiteLeft.localPosition.x;
	}
	// 当前listSiteRight坐标设置
	private void SetListSiteRight (Vector3 vec)
	{
		listSiteRight.localPosition = vec + new Vector3(400, 0, 0);
	}
	#endregion
	#region 关卡相关
	private List<GameObject> itemPool = new List<GameObject>();
	// 回收当前item
	private void ReturnItem(LevelViewItem item)
	{
		item.HideStarMovie();
		itemPool.Add(item.gameObject);
		item.gameObject.SetActive(false);
	}
	// 获取item
	private LevelViewItem GetItem (int ind, int levelId)
	{
		GameObject _GB = null;
		LevelViewItem _LvI = null;
		if (itemPool.Count > 0)
		{
			_GB = itemPool [itemPool.Count - 1];
			itemPool.RemoveAt (itemPool.Count - 1);
		}
		else
		{
			_GB = Instantiate (itemPrefab) as GameObject;
			_GB.transform.parent = scrollView.transform;
		}
		_GB.transform.localPosition = itemSiteList[ind].point;
		_GB.transform.localScale = Vector3.one;
		_GB.transform.localRotation = Quaternion.identity;
		_GB.SetActive (true);
		_LvI = _GB.GetComponent<LevelViewItem> ();
		_LvI.InitLevel(levelId, ind < levelMax ? levelTagMax : levelTagNormal, levelMax);
		return _LvI;
	}
	#endregion
	#region 杯赛相关
	// 列表
	private List<GameObject> cupItemPool = new List<GameObject>();
	// 回收杯赛logo
	private void ReturnCupItem(LevelViewCupItem item)
	{
		cupItemPool.Add(item.gameObject);
		item.Hide();
		item.gameObject.SetActive(false);
	}
	// 获取杯赛logo
	private LevelViewCupItem GetCupItem (int ind, int levelId)
	{
		GameObject _GB = null;
		LevelViewCupItem _LvCI = null;
		if (cupItemPool.Count > 0)
		{
			_GB = cupItemPool [cupItemPool.Count - 1];
			cupItemPool.RemoveAt (cupItemPool.Count - 1);
		}
		else
		{
			_GB = Instantiate (cupItemPrefab) as GameObject;
			_GB.transform.parent = scrollView.transform;
		}
		_GB.transform.localPosition = itemSiteList[ind].point;
		_GB.transform.localScale = Vector3.one;
		_GB.transform.localRotation = Quaternion.identity;
		_GB.SetActive (true);
		_LvCI = _GB.GetComponent<LevelViewCupItem> ();
		_LvCI.InitView(levelId);
		SetCupName (levelId, _LvCI);
		return _LvCI;
	}

	public void SetCupName(int _levelNum, LevelViewCupItem _obj)
	{
		DataCupVO dataCup = DataCenter.GetDataCupOfLevel (_levelNum);
		GameObject _gameObject = _obj.ani.gameObject;
		_gameObject.GetComponent<CupModel> ().ShowCupName (dataCup.id);
	}
	#endregion
	#region 关卡间路径标签点
	// 展示小点方法
	private void ShowPoint (List<Transform> pointList, Vector3 vec1, Vector3 vec2, Color tempColor)
	{
		starPointCutDistance = Mathf.Clamp(starPointCutDistance, 0, 0.5f);
		pointList.Add(GetPoint(Vector3.Lerp(vec1, vec2, 0.5f), tempColor));
		pointList.Add(GetPoint(Vector3.Lerp(vec1, vec2, 0.5f - starPointCutDistance), tempColor));
		pointList.Add(GetPoint(Vector3.Lerp(vec1, vec2, 0.5f + starPointCutDistance), tempColor));
	}
	// 隐藏小点方法
	private void HidePoint (List<Transform> pointList)
	{
		for (int i = 0; i < pointList.Count; i++)
		{
			ReturnPoint(pointList[i]);
		}
		pointList.Clear();
	}
	// 回收路径小点方法
	private void ReturnPoint (Transform tr)
	{
		pointPool.Add (tr);
		tr.gameObject.SetActive (false);
	}
	// 获取路径小点
	private Transform GetPoint (Vector3 vec, Color _color)
	{
		Transform tr;
		if (pointPool.Count > 0)
		{
			tr = pointPool [pointPool.Count - 1];
			pointPool.RemoveAt (pointPool.Count - 1);
		}
		else
		{
			tr = (Instantiate (pointPrefab) as GameObject).transform;
			tr.parent = scrollView.transform;
		}
		tr.GetComponent<UISprite> ().color = _color;
		tr.localPosition = vec;
		tr.localScale = Vector3.one;
		tr.gameObject.SetActive (true);
		return tr;
	}
	#endregion
	#region 背景移动
	// 初始化背景视图
	private void InitBG ()
	{
		float listWidth = GetListSiteWidth () + 400f; // 列表总宽度
		for (int i = 0; i < bgList.Length; i++)
		{
			// 重置移动量参数
			bgList [i].moveScale = bgList [i].moveWidth / listWidth;
		}
	}
	// 物体更新逻辑
	private void UpdateBG ()
	{
		float scrollX = scrollView.transform.localPosition.x;
		Vector3 vec;
		for (int i = 0; i < bgList.Length; i++)
		{
			vec = bgList [i].transform.localPosition;
			// 重置物体位置
			vec.x = Mathf.Clamp (scrollX * bgList [i].moveScale, -bgList [i].moveWidth, 0f);
			bgList [i].transform.localPosition = vec;
		}
	}
	#endregion
	#region 星级相关
	// 设置星级动画展示方法
	public void SetStarMovie ()
	{
		if (starMoviePlay)
			return;
		if (UILocalData.levelViewStarId >= levelMax)
			return;
		for (int i = 0; i < itemSiteList.Length; i++) {
			// Matches on levelId rather than index, and only once that item is shown; until then
			// the animation waits for a later frame.
			if (itemSiteList[i].levelId == levelMax && itemSiteList[i].isShow) {
				UILocalData.levelViewStarId = levelMax;
				itemSiteList[i].item.SetStarMovie();
				starMoviePlay = true;
				break;
			}
		}
	}
#endregion
	protected override void ShowTweenEnd()
	{
		base.ShowTweenEnd();
	}

	#region 镜头相关
	// 初始化镜头相关数据
	private void SetupSpline()
	{
		spline.Setup(false);
	}

	/// <summary>
	/// Values above 1 are cut to 1; values below 0 are passed through unchanged.
	/// </summary>
	private void CameraMoveAni(float showTime)
	{
		if (showTime >= 1f)
			showTime = 1f;
		myCamera.position = spline.getPointAtTime(showTime);
		myCamera.rotation = spline.getQuaternion(showTime);
	}

	/// <summary>
	/// The fire test comes after the step, so a frame that pushes persentSpline to 1 or beyond also
	/// fires EventCameraIn once.
	/// </summary>
	private void CameraComeInAni()
	{
		if (cameraState != 0)
			return;
		if (persentSpline <= 1f)
		{
			CameraMoveAni(persentSpline);
			persentSpline += addPersent * Time.deltaTime;
		}
		if (isCameraJustIn && persentSpline >= 1f)
		{
			EventCameraIn();
		}
	}
	// 镜头进入后执行方法
	private void EventCameraIn()
	{
		isCameraJustIn = false;
		print ("levelMax " + levelMax);
		PushManager.StartPush (levelMax, DataPushGameSite.KualhuanjingView,
		                       DataItemCenter.GetFirstLevelView(levelMax) ? DataPushPlayTimesType.First : DataPushPlayTimesType.AllTime);
	}

	/// <summary>
	/// Keeps stepping until persentSpline drops below 0.
	/// </summary>
	private void CameraGoOutAni()
	{
		if (cameraState != 2)
			return;
		if (persentSpline >= 0)
		{
			CameraMoveAni(persentSpline);
			persentSpline -= addPersent * Time.deltaTime;
		}
	}

	/// <summary>
	/// Only states 0 and 2 reset the parameter; any other state leaves it as it is.
	/// </summary>
	public void InitCameraAni()
	{
		switch (cameraState)
		{
		case 0:
			persentSpline = 0;
			break;
		case 2:
			persentSpline = 1;
			break;
		}
	}
	#endregion
	#region 打开商店界面
	/// <summary>
	/// Claims the lock with Push. The lock stays taken after the shop opens, because nothing here
	/// releases it.
	/// </summary>
	public void OpenShop()
	{
		if (IsNoneClick(LevelViewClickType.Push))
			return;
		UIManager.OpenView ("ShopView", "LevelView");
	}

	/// <summary>
	/// Opens the stamina package view and refreshes it with the stamina push data.
	/// </summary>
	public void OnClickPhysic()
	{
		if (IsNoneClick(LevelViewClickType.Push))
			return;
		UIManager.OpenView (PhysicPackageView.PhysicalView, "ShopView");
		PhysicPackageView.instance.Refresh(DataItemID.physical, PushType.physicPush); // 体力礼包数据
	}

	public void ShowDontOpenPanel()
	{
		UIManager.OpenView("DontOpenView", "LevelView");
	}
	#endregion
	#region 手指相关动画
	/// <summary>
	/// UI的手势切换动画控制
	/// UISprite: 被切换的图片
	/// float:被控制的动画时间
	/// </summary>
	private void ChangeHand (UISprite _handSprite, ref float _curTime, Vector3 position)
	{
		// 控制手势动画频率
		if (!(TalkSystem.instance.touchTime > 0 && _curTime > TalkSystem.instance.touchTime))
		{
			// When touchTime is positive, the hand swaps only once the timer passes it. Otherwise
			// it swaps every changeHandTime seconds. At exactly touchTime, it falls back to the
			// changeHandTime check.
			if (TalkSystem.instance.touchTime > 0 && _curTime < TalkSystem.instance.touchTime)
				return;
			if (_curTime < changeHandTime)
				return;
		}
		if (_handSprite.spriteName == upHand)
		{
			_handSprite.spriteName = downHand;
		}
		else
		{
			_handSprite.spriteName = upHand; // 更换图片
		}
		// Resets the timer on every swap, so the interval counts from the last swap.
		_curTime = 0f;
		handSprite.transform.parent.gameObject.SetActive (true);
	}

	public void ShowHand()
	{
		handSprite.transform.parent.gameObject.SetActive (true);
		levelMaxParticle.SetActive(true);
		isHandTouchStart = true;
	}

	/// <summary>
	/// Also zeroes the timer, so the next ShowHand starts a full interval before the first swap.
	/// </summary>
	public void HideHand()
	{
		handSprite.transform.parent.gameObject.SetActive (false);
		isHandTouchStart = false;
		curTimeHand = 0f;
		levelMaxParticle.SetActive(false);
	}

	public void ShowHandDelay()
	{
		// Invoked by method name, so ShowHand must keep its name.
		Invoke ("ShowHand", showHandDelayTime);
	}

	public void SethandTouchPosX(float _value)
	{
		handTouchPos = new Vector3(_value, handTouchPos.y, handTouchPos.z);
	}

	public void SetHandTouchPosY(float _value)
	{
		handTouchPos = new Vector3(handTouchPos.x, _value, handTouchPos.z);
	}

	public void SetHandTouchPosZ(float _value)
	{
		handTouchPos = new Vector3(handTouchPos.x, handTouchPos.y, _value);
	}

	/// <summary>
	/// Uses whatever handTouchPos the axis setters built beforehand.
	/// </summary>
	public void HandTouchCup()
	{
		isCupCanTouch = true;
		SetHandFollowGameObject(handTouchPos);
		ShowHand();
	}

	/// <summary>
	/// Returns the hand to the origin, hides it and advances the push sequence.
	/// </summary>
	public void EndHandTouchCup()
	{
		isCupCanTouch = false;
		ResetHand();
		// 运行下一步
		PushManager.NextPush();
	}

	public void SetHandFollowGameObject(Vector3 _pos)
	{
		handSprite.transform.parent.transform.localPosition = _pos;
	}

	public void ResetHand()
	{
		handSprite.transform.parent.transform.localPosition = Vector3.zero;
		HideHand();
	}
	#endregion
	#region 活动入口按钮相关部分
	// 活动按钮
	public void OnClickActive_HuaFei()
	{
		if (IsNoneClick(LevelViewClickType.InActive)) {
			return;	
		}

		ActiveEnterView.Show(ActiveFrom.关卡选择界面,"LevelView");
	}
	#endregion
	#region VIP按钮相关部分
	/// <summary>
	/// A count of 3 or more hides the VIP object. Below that, the label shows 3 minus the count, so
	/// 1 shows "2". Nothing here re-shows a hidden object.
	/// </summary>
	private void UpdateVipNUm()
	{
		int vipLevel = DataItemCenter.GetItemCount(803);
		if (vipLevel >= 3)
		{
			vipObj.SetActive(false);
		}
		else
		{
			vipNum.text = (3 - vipLevel).ToString();
		}
	}
	// VIP
	public void OnClickVipButton()
	{
		if (IsNoneClick(LevelViewClickType.InActive))
			return;
		LevelView.instance.ClickType = LevelViewClickType.InActive;
		UIManager.OpenView ("VipView", "LevelView");
	}
	#endregion
	#region 抽奖界面相关
	// 打开抽奖界面
	public void OnClickLottoryButton() {
		if(IsNoneClick(LevelViewClickType.InActive))
			return;
		UIManager.OpenView("LotteryView", "LevelView");
		LotteryView.instance.SetFromPanel ("None");
	}
	#endregion
	#region 小喇叭
	// 打开第一次充值界面
	public void OnClickFirstGiftView() {
		if(IsNoneClick(LevelViewClickType.InActive))
			return;
		UIManager.OpenView("FirstGiftView", "LevelView");
	}

	// 打开制造机界面
	public void OnClickFirstSynthesisMachineView() {
		if(IsNoneClick(LevelViewClickType.InActive))
			return;
		AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "制造机按钮", "");
		UIManager.OpenView("SynthesisMachineView", "LevelView");
	}

	// 刷新首次vip按钮
	public void RefreshFirstGiftBtn() {
		// The button stays visible unless the stored string equals "true"; a missing key reads as
		// an empty string.
		giftButton.SetActive(!(PlayerPrefs.GetString("isGetFirstVip", "") == "true"));
	}

	/// <summary>
	/// Plays nothing when isPure is set, but callers still mark isSoundPlay as true.
	/// </summary>
	private void PlaySpeakerFx()
	{
		if (!DataController.instance.isPure)
			PortMgr.portSound.PlayFx (SndIdMenu.UI_Sound_小喇叭);
	}
	// 检测可以显示小喇叭
	private void ShowSpeaker ()
	{
		if (DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment())
		{
			// The integer Range has an exclusive upper bound, so _randomId is 0 to 5.
			int _randomId = UnityEngine.Random.Range(0, 6); // 6为小礼包个数，而非id
			int _giftId = 0; // 小礼包id
			switch (_randomId)
			{
			case 0:
				_giftId = 2007;
				break;
			case 1:
				_giftId = 3008;
				break;
			case 2:
				_giftId = 3009;
				break;
			case 3:
				_giftId = 3010;
				break;
			case 4:
				_giftId = 3011;
				break;
			case 5:
				_giftId = 3012;
				break;
			}
			littleGiftVO = DataCenter.GetGiftList (_giftId);
			isFreeGift = true;
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2011).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2011);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2012).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2012);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2013).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2013);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2014).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2014);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2021).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2021);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2022).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2022);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2023).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2023);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2024).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2024);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2031).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2031);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2032).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2032);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2033).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2033);
		}
		else if (DataItemCenter.GetItemCount(DataCenter.GetGiftList (2034).getGiftItem[0].itemId) <= 0)
		{
			littleGiftVO = DataCenter.GetGiftList (2034);
		}
		else
		{
			isSpeakOpen = false;
			return;
		}
		speaker.SetActive(true);
		if (!isSoundPlay)
		{
			PlaySpeakerFx();
			isSoundPlay = true;
		}
	}

	// 小礼包
	public void OnClickSpeaker ()
	{
		// Uses the Level lock, so it blocks level clicks until that lock is released.
		if (IsNoneClick(LevelViewClickType.Level))	return;
		AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "礼包按钮", ItemManager.instance.GetItem((ItemID)1150).Count + "");
		GameObject _GO = UIManager.OpenView ("LittleGiftView", "None");
		_GO.GetComponent<LittleGiftView> ().ShowGift (littleGiftVO, isFreeGift);
	}
	#endregion
	#region 关于抽奖计算公式
	private int lotteryCount = 0;
	// 计算刷新抽奖
	public void ShowLotteryCount()
	{
		int sumCoinCount = DataItemCenter.GetItemCount (DataItemID.coin) / 2000;
		int sumDiamondCount = DataItemCenter.GetItemCount (DataItemID.diamond) / 140;

		lotteryCount = sumCoinCount + sumDiamondCount;
	}

	public UILabel numLable;
	public GameObject numObj;
	public GameObject redPoint;
	// 抽奖计数
	private void ShowLotteryCount(int sumLotteryCount)
	{
		if (sumLotteryCount > 0) {
			redPoint.SetActive(true);
			numObj.SetActive(true);
			if (sumLotteryCount <= 99)
				numLable.text = sumLotteryCount + "";
			else
				numLable.text = "99+";
		} else {
			redPoint.SetActive(false);
			numObj.SetActive(false);
		}
	}
	
	public int vipForGoldFreeTime = 0;
	public int vipForWhileGoldFreeTime = 0;
	public int vipForDiamondFreeTime = 0;
	/// <summary>
	/// 获得免费数量
	/// 关于抽奖展示数字问题
	/// </summary>
	public void GetSuperTimesFree()
	{
		String timeStr = DataItemCenter.GetVipFreeTime("");
		if (timeStr == "")
		{
			ShowLotteryCount(lotteryCount);
		}
		else
		{
			int vipLv = DataItemCenter.GetItemCount(803);
			switch(vipLv)
			{
			case 0:
				ShowLotteryCount(lotteryCount);
				break;
			case 1:
				int lv1 = (int)(DateTime.Now - DateTime.Parse(timeStr)).TotalSeconds;
				if (vipForGoldFreeTime <= lv1)
				{
					ShowLotteryCount(lotteryCount + 1);
				}
				else
					ShowLotteryCount(lotteryCount);
				break;
			case 2:
				int lv2 = (int)(DateTime.Now - DateTime.Parse(timeStr)).TotalSeconds;
				if (vipForWhileGoldFreeTime <= lv2)
				{
					ShowLotteryCount(lotteryCount + 1);
				}
				else
					ShowLotteryCount(lotteryCount);
				break;
			default:
				int lv3 = (int)(DateTime.Now - DateTime.Parse(timeStr)).TotalSeconds;
				if (vipForDiamondFreeTime <= lv3)
				{
					ShowLotteryCount(lotteryCount + 1);
				}
				else
					ShowLotteryCount(lotteryCount);
				break;
			}
		}
	}
#endregion
}
