/*
 * Drives the in-game HUD as a singleton view. Awake loads the current level's data, and Start
 * turns on the widgets that suit the level type: road map, rank panels, digit timer or hourglass,
 * star progress bar, energy bar or phone-bill panel. Gameplay code then pushes state every frame
 * through the setters (speed, time, rank, collectibles, avatar data, life bars, skill cooldowns).
 * Most setters ease toward a target with Lerp scaled by Time.deltaTime, so they only converge if
 * called each frame. OnUpdate runs the speed-item cooldown, skill panel slide and try-time text.
 * Weapon try, buy, one-key upgrade, evolution and speed-item purchases pause the game and disable
 * colliders until their buy callback restores them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using JoymentSDK;
using Howin;

/// <summary>
/// HUD view built on BaseTweenView; overrides OnBack for the back key and OnUpdate for its
/// per-frame work.
/// </summary>
public class GameView : BaseTweenView {
	/// <summary>
	/// Assigned in Awake; other code and this class's own callbacks reach the live view through it,
	/// and ReadyToShowLable stops when it is null.
	/// </summary>
	public static GameView instance;
	//暂停按钮
	public BoxCollider pauseButton;
	//头像
	public UISprite m_role;
	//排名名称
	public GameObject m_rankName;
	//时间
	public GameObject m_time;
	//沙漏
	public GameObject m_timeglass;
	/// <summary>
	/// Shows the remaining count computed in SetTime1 when the hourglass replaces the digit timer.
	/// </summary>
	public UINum m_timeglassUI;
	//PVP名称
	public GameObject pvpRankName;
	/// <summary>
	/// Filled in the PVP branch of ShowScoreThing from DataItemCenter.
	/// </summary>
	public UISprite pvpPlayerHeadIcon;
	public GameObject pvpMyRankName;
	public UILabel pvpPlayerNameLable;
	//PVP npc显示
	public UISprite[] pvpNpcHeadIcon;
	public UILabel[] pvpNpcName;
	/// <summary>
	/// Loaded once in Awake from the selected level and game type; SetTime, SetCollect,
	/// ShowScoreThing and OnSpeedupClick all read it instead of querying again.
	/// </summary>
	public DataLevelVO dataLevelVO;
	//路线图
	public GameObject m_road;
	//控制按钮对象
	public GameObject pauseButtonObj;
	//速度
	private string speedSprTag;
	/// <summary>
	/// One sprite per digit; the array length is also the zero-pad width in SetSpeed.
	/// </summary>
	public UISprite[] speedSprArr;
	public UISprite speedSpr;
	//回合数
	private string roundCurrTag;
	private string roundTotalTag;
	public UISprite roundCurr;
	public UISprite roundTotal;
	//时间
	private string timeSprTag;
	/// <summary>
	/// Digit sprites filled from a six-character minutes, seconds, sub-second string in SetTime;
	/// extra sprites beyond six are left unchanged.
	/// </summary>
	public UISprite[] timeSprArr;
	/// <summary>
	/// Separator sprites recoloured with the digits in SetTime.
	/// </summary>
	public UISprite[] ColonLable;
	//排名
	public GameObject rankObj;
	/// <summary>
	/// rankLab shows the total avatar count and rankLabPlayer the player's own rank, both refreshed
	/// in SetRank.
	/// </summary>
	public UINum rankLab;
	public UINum rankLabPlayer;

	//收集物
	public List<UISprite> m_rankHeroList;
	/// <summary>
	/// Indexed by avatar order in SetAvatarData; each entry needs a child named "Name" that carries
	/// the avatar's name sprite.
	/// </summary>
	public List<UISprite> m_rankBackground;
	public List<UISprite> pvpRankBackground;
	/// <summary>
	/// Serves both as slot 0 of the collect list and as the template cloned for further slots.
	/// </summary>
	public GameObject collectItemPrefab;
	/// <summary>
	/// Stays null until SetCollect first builds slots; its null state decides whether SetCollect
	/// builds or updates.
	/// </summary>
	private GameViewCollectItem[] collectItemList;
	//任务进度
	public UISprite m_progressBar;
	/// <summary>
	/// Star markers placed along the progress bar in SetCollect, with m_starsNum showing each
	/// star's threshold.
	/// </summary>
	public GameObject m_starsProgress;
	public List<GameObject> m_stars;
	public List<UINum> m_starsNum;
	public UISprite m_collectItem;
	//话费游戏
	public UILabel HuaFeiLable;
	public GameObject HuaFeiObj;
	/// <summary>
	/// Format string whose {0} receives the collected phone-bill amount.
	/// </summary>
	public string huaFeiTxt;
	//进度条爆炸
	public List<GameObject> m_starsExplorsion;
	//金币或水果收集数量
	public UINum m_meterNum;
	public GameObject m_meterGroup;
	//进度条上下浮动
	public GameObject m_light;
	//能源进度条
	public UISprite energySprite;
	//头像图标
	[HowinInspectorTag("头像")]
	[HowinInspectorLabel("玩家头像")]
	public UISprite headIcon;
	[HowinInspectorTag("血条")]
	[HowinInspectorLabel("血条文本")]
	public UILabel lifeLab;
	[HowinInspectorLabel("血条进度条")]
	public UISprite lifePro;
	/// <summary>
	/// One marker per avatar in the order of the avatar data; SetAvatarData and SetRoadLength index
	/// it directly.
	/// </summary>
	public Transform[] roadMapAvatarList;

	//技能空间
	//连击动画
	public HowinFloatingManager comboTween;
	/// <summary>
	/// Indexed by the integer value of ComboType in SetCombo.
	/// </summary>
	public string[] comboTag;
	public float m_tweenTime;
	//连击加分动画
	public HowinFloatingManager scoreTween;
	/// <summary>
	/// scoreStartInd gives, per ScoreTipType, the first scoreTag index; AddScore adds the id to it.
	/// </summary>
	public string[] scoreTag;
	public int[] scoreStartInd;
	//技能按钮英雄
	public GameObject m_skillPoint;
	/// <summary>
	/// Target position for the flying skill point that skillPointRun eases toward.
	/// </summary>
	Vector3 m_skillVec3;
	public UITexture skill_hero;
	/// <summary>
	/// Indexed by selected avatar id minus 101 in Start.
	/// </summary>
	public List<Texture2D> skill_heroTexture;
	//冷却时间
	public UISprite skill_skillCD;
	//技能图标
	public UISprite skill_skillIcon;
	//打开粒子特效
	public GameObject skill_EffectStopFuel;
	public GameObject skill_light;
	public GameObject skill_ice;
	public GameObject skill_disappear;

	//游戏能源中燃料强度进度条
	public GameObject m_slideSprite;

	[HowinInspectorTag("NPC血条")]
	[HowinInspectorLabel("NPC血条预制体")]
	public GameViewAvatarLifeItem lifeItemPrefab;

	[HowinInspectorLabel("NPC血条父对象")]
	public Transform lifeItemParentTrans;

	/// <summary>
	/// Last list passed to SetAvatarLife.
	/// </summary>
	private AvatarLifeViewVO[] lifeVOList;
	//血条上浮
	[HowinInspectorLabel("NPC失血上浮")]
	public HowinFloatingManager hurtTweenSrc;
	[HowinInspectorLabel("玩家血量上浮")]
	public HowinFloatingManager playerLifeTweenSrc;
	//客人击杀动画
	public TweenAlpha killAlphaTween;
	public TweenScale killScaleTween;
	public UISprite killImg;
	public UISprite killIocn;

	public string killTipTag;
	/// <summary>
	/// Indexed by the ghost icon index in KillTip.
	/// </summary>
	public string[] killIconNameList;
	//重复动画
	public AnimationCurve repeatCurve;
	public string[] repeatSprintList;
	public Vector3[] repeatEndPointList;
	public Vector2[] repeatSizeList;
	public float repeatTime;
	/// <summary>
	/// Sprite names that end in digits; SetPhoneSprite matches those trailing digits against a
	/// collected count.
	/// </summary>
	public string[] phoneCardSpriteName;
	public UIAtlas phoneCardSpriteAtlas;
	/// <summary>
	/// Template for repeat tips and the first object placed in the pool.
	/// </summary>
	public GameObject repeatTipSrc;
	//攻击按钮父对象
	[HowinInspectorLabel("攻击按钮特效")]
	[HowinInspectorTag("攻击按钮")]
	public GameObject attackEffect;
	public Transform attackTarget;
	public UISprite attackWeaponIcon;
	/// <summary>
	/// Sprite shown on the attack button when no weapon is selected.
	/// </summary>
	public string attackWeaponEmpty;
	public TweenScale attackAllowTween;
	/// <summary>
	/// Colliders toggled together by PauseButtonEnable and PauseButtonDisable.
	/// </summary>
	public BoxCollider attackUpItemCollider;
	public GameObject rank;
	public GameObject energy;
	//收集物显示
	public GameObject gainThing;
	//手引导点击按钮
	public GameObject pushActiveLeftBtn;
	public GameObject pushActiveRightBtn;
	public GameObject pushActiveAttackBtn;
	public GameObject pushActivePauseBtn;
	//最后一回合显示
	public GameObject lastRoundObj;
	public GameObject speedupItemObj;
	public BoxCollider speedUpItemCollider;
	public UILabel speedupItemLab;
	[HowinInspectorLabel("加速道具呼吸动画")]
	public TweenScale speedupItemTween;
	public UILabel pvpSpeedUpTimesLable;
	public UISprite cdBgSprite;
	//试用模式
	public UILabel tryTimeLable;
	public GameObject tryPanelObj;
	public GameObject tryAdvanceObj;
	public UILabel buyTryWeaponLable;
	public UILabel buyTryLableWord;
	public BoxCollider buyTryCollider;
	/// <summary>
	/// Each entry has an object and the list of SpeedUpType values for which SetSpeedupType shows
	/// it.
	/// </summary>
	public GameViewSpeedupActiveVO[] speedupActiveList;
	//V标识
	public GameObject vLableObj;
	public TweenPosition nameLableTWP;
	public UILabel vNameLable;
	/// <summary>
	/// Format string whose {0} receives a random number in ShowVName.
	/// </summary>
	public string VTxt;
	//一键满级按钮
	public GameObject weaponUpgradeButton;
	public UISprite weaponUpgradeSpriteLable;
	public UILabel weaponUpgradeLable;
	public string evolutionName;
	public string upgradeName;
	public UILabel oneKeyUpgradeLable;
	public BoxCollider buyOneKeyCollider;
	public UISprite killTitleSprite;
	public UISprite killItemSprite;
	/// <summary>
	/// Used both as the title fade delay and as the Invoke delay for RewardFly, so the icon flies
	/// when the title fade starts.
	/// </summary>
	public float spriteFlyDelayTime;
	/// <summary>
	/// Passed through to KillReward in ShowKillNpcReward.
	/// </summary>
	public float vecY;

	/// <summary>
	/// The back key opens the pause view only while pausing on back is allowed; the tutorial can
	/// switch that off through CallPushSetActive.
	/// </summary>
	protected override void OnBack() {
		if (isPauseOnBackEnable) {
			OnClickPause();
		}
	}

	/// <summary>
	/// Clears isPause so OnClickPause works again after the pause view closes, and also resets the
	/// base class's isBack.
	/// </summary>
	public void SetResePause(){
		isPause = false;
		isBack = false;
	}

	/// <summary>
	/// Set by OnClickPause so repeated presses don't open a second pause view.
	/// </summary>
	private bool isPause = false;
	/// <summary>
	/// Once set, OnClickPause does nothing.
	/// </summary>
	public bool gameEnd = false;
	private bool isPauseOnBackEnable = true;

	//手引导对象
	private int teachLeftClickPushId = 0;
	private int teachRightClickPushId = 0;
	/// <summary>
	/// While true, OnClickPause returns at once; CallPushSetActive sets it together with the pause
	/// hint.
	/// </summary>
	public bool pausePushBln = false;
	/// <summary>
	/// Push id handed to the pause view on the next pause, then cleared so it fires only once.
	/// </summary>
	private int pausePushId = 0;

	//设置值
	#region 
	////排名名词
	private bool rankIsShow = true;
	/// <summary>
	/// Seconds between rank label refreshes; SetRank accumulates deltaTime up to this value before
	/// updating.
	/// </summary>
	public float rankShowTime = 1f;
	private float curRankShowTime = 0f;
	/// <summary>
	/// Scale applied to the player's rank label when the player is first.
	/// </summary>
	public float scaleBig = 1.2f;

	//收集物间隔
	public float collectItemGap = 40f;
	/// <summary>
	/// Indices into the collect list passed to SetCollect, with distance goals moved to the front.
	/// </summary>
	public List<int> collectIndList = new List<int>();
	List<int> collectDistance = new List<int>();
	/// <summary>
	/// Cleared when a level has no displayable goals; collectIndList then stays empty, so later
	/// SetCollect calls do nothing.
	/// </summary>
	bool isShowItem = true;
	//记录上次话费金额
	private int last_HuaFei_Count = 0;
	/// <summary>
	/// Text form of the current phone-bill amount; GetHuaFeiCount parses it.
	/// </summary>
	private string huaFeiCountTxt = "";
	/// <summary>
	/// Starts at 2 and is decremented with no lower bound by SetHuaFeiFuHuoTimes.
	/// </summary>
	private int huaFeiFuHuoTimes = 2;
	
	/// <summary>
	/// Set by ShowScoreThing for the level types that show collectibles; SetCollect returns
	/// immediately while it is false.
	/// </summary>
	private bool canSetCollect = false;
	// 进度条速度
	public float m_damping = 30F;
	//状态进度值
	public float energyValue = 0f;
	public float addEnergyValue = 0f;
	public float maxEnergy = 0f;
	public float minEnergy = 0f;
	
	//技能栏
	bool m_avatarDataName = true;
	bool m_avatarDataRankName = true;
	bool m_skill = true;

	//排名上下移动距离
	public float rankPanelMoveDistance = 40f;
	//主角头像前缀
	[HowinInspectorLabel("玩家头像前缀")]
	public string headIconTag = "sj-tou-xiang-";
	/// <summary>
	/// Makes SetRoadLength activate the road markers only on its first call.
	/// </summary>
	bool isInit = false;

	//最大长度
	public float roadMapLengthMax = 250f;
	public int x = 0;
	/// <summary>
	/// Set by SkillStopTime; while true, skillPointRun moves m_skillPoint every frame.
	/// </summary>
	bool skill_run = false;
	public bool skill_show = false;
	public int skill_heroIndex = 0;
	//滑翔互斥的相应时间
	public float skill_time = 3f;
	public float skill_tempTime = 0f;
	/// <summary>
	/// Edge flag so the light particle plays once per switch from cooldown to ready, not every
	/// frame.
	/// </summary>
	public bool skill_showLight = false;

	/// <summary>
	/// Pool of NPC life bars, reused by index in SetAvatarLife and grown only when needed.
	/// </summary>
	private List<GameViewAvatarLifeItem> lifeItemList = new List<GameViewAvatarLifeItem>();
	//玩家上面的间隔
	public float lifeSprGap = 0f;
	public float lifeMaxDistance = 30f;
	public float lifeMinScale = 0.3f;

	//复活文本
	public string ghostResetTag = "已复活";

	/// <summary>
	/// Kill icon fill is min(kills, 7) / 7 by default, so 3 kills fill about 0.43 and 10 kills fill
	/// 1.
	/// </summary>
	public float killCountMax = 7f;
	public int killTweenInd = 1;

	//重复图片池
	List<GameObject> repeatTipPool = new List<GameObject>();

	//重复图片是否初始化
	private bool repeatInit = true;

	/// <summary>
	/// Set after a successful try-weapon purchase so ActiveCheckTry no longer re-arms the buy
	/// prompt.
	/// </summary>
	private bool isTryBuyEnable = false;

	/// <summary>
	/// While true, the first attack press opens the purchase instead of attacking.
	/// </summary>
	private bool isCanBuy = false;

	[HowinInspectorLabel("购买武器ID")]
	public int[] weaponBuyIdList = new int[]{1100,1103,1106,1109};

	/// <summary>
	/// Gates the one-time try or buy handling at the start of OnClickAttack.
	/// </summary>
	private bool isFirstPress = true;

	/// <summary>
	/// ShowSpeedupItem hides the item while the level_Max count plus one is below this value.
	/// </summary>
	public int speedupOpenLevel = 2;
	//点击后回调ID
	private int speedupClickPushId = -1;
	public string speedItemSpriteName = "";
	//是否可以按下加速按钮
	private bool isSpeedButtonCanPress = true;
	/// <summary>
	/// pvp剩余次数
	/// </summary>
	public int pvpSpeedUpTimes = 3;
	public string pvpTimesStr = "还剩{0}次";
	public string pvpSpeedAd = "本局不再可用速度道具！";
	/// <summary>
	/// CD时间
	/// </summary>
	public float cdTime = 3f;
	float curCdTime = 0f;
	private bool isOnCd = false;
	/// <summary>
	/// True while the try panel is open.
	/// </summary>
	private bool isStartToShowTrySystem = false;
	/// <summary>
	/// Keeps the try event subscription to one, tells OnDisable to unsubscribe, and enables the try
	/// countdown text.
	/// </summary>
	private bool isTryEventResign = false;
	/// <summary>
	/// One-shot flag set by SignCloseFuncToTrySystemEvent.
	/// </summary>
	private bool isSignToTrySytem = false;
	/// <summary>
	/// Starts at NONE so that the SetSpeedupType call in Start is not skipped by the same-value
	/// check.
	/// </summary>
	private SpeedUpType speedupOldType = SpeedUpType.NONE;
	/// <summary>
	/// Set once for Other levels; the V label cycle runs only while it is true.
	/// </summary>
	private bool canShowVLable = false;
	/// <summary>
	/// Bounds, in seconds, of the random delay before each V label appears.
	/// </summary>
	public float minRVtime = 1f;
	public float maxRVtime = 5f;
	/// <summary>
	/// Reward type shown when an NPC is killed; NONE means no reward is shown.
	/// </summary>
	private ItemRepeatType ItemRepeatType = ItemRepeatType.NONE;
	#endregion

	/// <summary>
	/// Must run before Start and the setters: it publishes the singleton, caches level data and
	/// derives the sprite prefixes. InitTag needs the referenced sprites to have non-empty names.
	/// </summary>
	void Awake() {
		instance = this;
		dataLevelVO = DataCenter.GetDataLevel(GameDataManager.getVali(G_DataType.Game_Level), PortMgr.portGame.LevelGetLevelGameType());
		InitTag();
	}

	/// <summary>
	/// Sets up the HUD for the level, the selected avatar and weapon, then decides whether the try
	/// panel applies.
	/// </summary>
	void Start() {
		speedSpr.fillAmount = 0;
		ShowScoreThing();
		InitAvatarLife();
		// Avatar selections are stored offset by 100: a selection of 103 gives avatar 3 and sprite
		// "hero3".
		int _avatarId = GameDataManager.getVali(G_DataType.Game_SelectAvatar) - 100;
		m_role.spriteName = "hero"+_avatarId;
		SetHeadIcon(_avatarId);
		// Selection 103 gives index 2; a selection of 100 gives -1, and then the skill hero
		// texture is left as it is.
		skill_heroIndex = GameDataManager.getVali( G_DataType.Game_SelectAvatar ) - 100 - 1;
		if (skill_heroIndex != -1) {
			skill_hero.gameObject.SetActive(true);
			skill_hero.mainTexture = skill_heroTexture[skill_heroIndex];
		}
		UpdateWeaponIcon();
		ShowSpeedupItem(true);
		int _tryItem;
		// During an ongoing try whose item is not the selected weapon, Start returns here, so the
		// SetSpeedupType call at its end is skipped.
		if (TrySystem.instance.ContinueTry()) {
			if (TrySystem.instance.GetTryItem() != GameDataManager.getVali(G_DataType.Game_SelectWeapon)) return;
			_tryItem = TrySystem.instance.GetTryItem();
			if (_tryItem != 0) {
				// Try mode: the first-press logic is skipped, the try event is subscribed, and the
				// next attack press goes to the buy prompt.
				isFirstPress = false;
				ResignEvent();
				isCanBuy = true;
				ShowTryPanel();
				SignCloseFuncToTrySystemEvent();
			}
		} else {
			// Outside a try, a selected weapon the player doesn't own is handled like a trial
			// weapon and gets the same panel.
			if (GameDataManager.getVali(G_DataType.Game_SelectWeapon) != 0 && DataItemCenter.GetItemCount(GameDataManager.getVali(G_DataType.Game_SelectWeapon)) <= 0) {
				_tryItem = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
				if (_tryItem != 0) {
					isFirstPress = false;
					ResignEvent();
					isCanBuy = true;
					ShowTryPanel();
					SignCloseFuncToTrySystemEvent();
				}
			}
		}
		SetSpeedupType(SpeedUpType.UNACTIVE);
	}

	/// <summary>
	/// Plays the view's show tween and starts the V label cycle where the level allows it.
	/// </summary>
	public void ShowViewNow() {
		ShowTweenInvoke();
		SetCanShowVLable();
	}

	/// <summary>
	/// 启用按钮
	/// </summary>
	public void PauseButtonEnable() {
		buyOneKeyCollider.enabled = true;
		pauseButton.enabled = true;
		speedUpItemCollider.enabled = true;
		attackUpItemCollider.enabled = true;
		buyTryCollider.enabled = true;
	}
	/// <summary>
	/// 禁用按钮
	/// </summary>
	public void PauseButtonDisable() {
		buyOneKeyCollider.enabled = true;
		pauseButton.enabled = false;
		speedUpItemCollider.enabled = false;
		attackUpItemCollider.enabled = false;
		buyTryCollider.enabled = false;
	}
	//手引导点击左按钮回调
	public void OnClickLeftBtn() {
		print("左按钮 " + teachLeftClickPushId);
		if (teachLeftClickPushId > 0) {
			PushManager.StartPush(teachLeftClickPushId);
		}
	}
	//手引导点击右按钮回调
	public void OnClickRightBtn() {
		print("右按钮 " + teachRightClickPushId);
		if (teachRightClickPushId > 0) {
			PushManager.StartPush(teachRightClickPushId);
		}
	}

	/// <summary>
	/// 点击暂停按钮
	/// </summary>
	public void OnClickPause() {
		if (isPause || gameEnd) return;
		if (pausePushBln == true) return;
		isPause = true;
		PortMgr.portGame.PauseManager_SetPause(true);
		UIManager.OpenView("PauseView", "GameView");
		if (pausePushId != 0) {
			PauseView.instance.SetIsPush(pausePushId, true);
			pausePushId = 0;
		}
	}

	/// <summary>
	/// 设置速度
	/// </summary>
	/// <param name="_currVal">Current value.</param>
	/// <param name="_toatlVal">Toatl value.</param>
	/// <param name="_scaleVal">Scale value.</param>
	public void SetSpeed( float _currVal , float _toatlVal , float _scaleVal ) {
		char[] SpeedChar = Mathf.FloorToInt( _currVal * _scaleVal ).ToString( "D" + speedSprArr.Length ).ToCharArray();
		for ( int i = 0 ; i < speedSprArr.Length ; i++ ) {
			// If the number has more digits than there are sprites, only the leading digits are
			// shown.
			speedSprArr[ i ].spriteName = speedSprTag + SpeedChar[ i ];
		}
		speedSpr.fillAmount = _currVal / _toatlVal;
	}

	/// <summary>
	/// 设置回合数
	/// </summary>
	/// <param name="_currVal">Current value.</param>
	/// <param name="_totalVal">Total value.</param>
	public void SetRound( int _currVal , int _totalVal ) {
		roundCurr.spriteName = roundCurrTag + _currVal;
		roundTotal.spriteName = roundTotalTag + _totalVal;
	}

	/// <summary>
	/// 设置时间
	/// </summary>
	/// <param name="_currVal">Current value.</param>
	public void SetTime( float _currVal ) {
		if (m_timeglass.activeSelf) {
			SetTime1(_currVal);
		} else {
		int _intVal = Mathf.FloorToInt( _currVal );
			bool isRedTime = false;
			DataLevelVO dataLevel = dataLevelVO;
			if (dataLevel.levelType == LevelType.TimeEnd) {
				if (_intVal >= dataLevel.StarValue()[0] - 10 && PortMgr.portGame.GetLevelFlags().starCount <= 1) {
					isRedTime = true;
				} else {
					isRedTime = false;
				}
		}
			// 125.5 seconds gives minutes 02, seconds 05 and a sub-second pair of 0.5 * 60 = 30,
			// so "020530".
			char[] TimeChar = string.Format( "{0:D2}{1:D2}{2:D2}", Mathf.FloorToInt( _intVal / 60 ), _intVal % 60, Mathf.FloorToInt( ( _currVal - _intVal ) * 60 ) ).ToCharArray();
		for ( int i = 0 ; i < timeSprArr.Length ; i++ ) {
			// Guards against sprite arrays longer than the formatted string.
			if (TimeChar.Length > i) {
				if (isRedTime) {
					timeSprArr[ i ].spriteName = "time-red-num-" + TimeChar[ i ];						
				} else {
					timeSprArr[ i ].spriteName = "time-white-num-" + TimeChar[ i ];
				}
			}
		}
			for ( int i = 0 ; i < ColonLable.Length ; i++ ) {
				if (isRedTime) {
					ColonLable[i].spriteName = "time-red-num-M";
				} else {
					ColonLable[i].spriteName = "time-white-num-M";
				}
			}
		}
	}

	/// <summary>
	/// Shows the first star value minus the whole seconds. The pulse tweens are enabled when that
	/// remainder equals the elapsed seconds: with a star value of 60 this happens during second 30.
	/// </summary>
	private void SetTime1(float _currVal){
		DataLevelVO dataLevel = dataLevelVO;
		if (dataLevel.StarValue()[0] - Mathf.FloorToInt( _currVal) == (int)_currVal) {
			TweenAlpha tweenAlpha = m_timeglassUI.gameObject.GetComponent<TweenAlpha>();
			tweenAlpha.enabled = true;
			TweenScale tweenScale = m_timeglassUI.gameObject.GetComponent<TweenScale>();
			tweenScale.enabled = true;
		}
			m_timeglassUI.SetValue(dataLevel.StarValue()[0] - Mathf.FloorToInt( _currVal));
	}

	private void sync_rank(){
	}

	/// <summary>
	/// Refreshes the rank labels at most once per rankShowTime; the first refresh waits until that
	/// much time has built up. Passing false hides the rank panel once.
	/// </summary>
	public void SetRank(bool isShow, int currVal , int totalVal ) {
		if (isShow) {
			//玩家排名文本上下移动控制文本显示的时间
			if (curRankShowTime + Time.deltaTime <= rankShowTime) {
				curRankShowTime += Time.deltaTime;
			} else {
				curRankShowTime = 0f;
				if (currVal == 1) {
					rankLabPlayer.transform.localScale = Vector3.one * scaleBig;
				} else {
					rankLabPlayer.transform.localScale = Vector3.one;
				}
				//显示玩家当前排名
				rankLabPlayer.SetValue( currVal );
				//显示当前游戏总用户视野数量
				rankLab.SetValue( totalVal );
			}
		}else{
			if (rankIsShow) {
				rankIsShow = false;
				rankObj.SetActive(false);
			}
		}
	}

	public int GetHuaFeiFuHuoTimes() {
		return huaFeiFuHuoTimes;
	}

	public void SetHuaFeiFuHuoTimes() {
		huaFeiFuHuoTimes--;
	}

	/// <summary>
	/// Parses the stored text, treating an empty string as zero.
	/// </summary>
	public int GetHuaFeiCount() {
		if (huaFeiCountTxt == "") {
			huaFeiCountTxt = "0";
		}
		return int.Parse(huaFeiCountTxt);
	}

	/// <summary>
	/// The first call that reaches the panel code builds one slot per displayable goal, with TIME
	/// and ROUND skipped. Later calls only update the numbers, the progress bar, the light marker
	/// and the star explosions.
	/// </summary>
	public void SetCollect(LevelCollectVO[] collectList) {
		if(!canSetCollect) return;
		if (collectList.Length == 0) {
			if (collectItemPrefab != null) {
				collectItemPrefab.SetActive(false);
			}
			return;
		}
		DataLevelVO dataLevel = dataLevelVO;
		int i = 0;
		if (collectItemList == null && isShowItem) {
			// The first goal's type picks the kill-reward type and the HUD icon; FRUIT changes
			// only the icon and keeps any reward type set earlier.
			switch (collectList[0].type) {
			case LevelStarType.MONEY:
				SetKillNpcShowReward(ItemRepeatType.GOLD);
				m_collectItem.spriteName = "JinBi";
				break;
			case LevelStarType.BANANA:
				SetKillNpcShowReward(ItemRepeatType.BANANA);
				m_collectItem.spriteName = "banana";
				break;
			case LevelStarType.WATERMELON:
				SetKillNpcShowReward(ItemRepeatType.PINEAPPLE);
				m_collectItem.spriteName = "pineapple";
				break;
			case LevelStarType.STRAWBERRY:
				SetKillNpcShowReward(ItemRepeatType.STRAWBERRY);
				m_collectItem.spriteName = "strawberry";
				break;
			case LevelStarType.PHONECARD:
				SetKillNpcShowReward(ItemRepeatType.STRAWBERRY);
				m_collectItem.spriteName = "PingMin";
				break;
			//计费话费关的奖励类型为Fruit，但是因为击杀NPC需要显示奖励，所以图片上显示草莓代替
			case LevelStarType.FRUIT:
				m_collectItem.spriteName = "strawberry";
				break;
			}
			
			if (PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.Normal) {
				// Stars sit at star_j * 300 / star_2: thresholds 100, 200 and 400 give y 75, 150
				// and 300. StarValue needs at least three entries and a non-zero third.
				for (int j = 0; j < 3; j++) {
					Vector3 starPos = m_stars[j].transform.localPosition;
					starPos.y = dataLevel.StarValue()[j] * 300f / dataLevel.StarValue()[2];
					m_stars[j].transform.localPosition = starPos;
					m_starsNum[j].SetValue(dataLevel.StarValue()[j]);
				}
				for (i = 0; i < collectList.Length; i++) {
					if (collectList[i].type != LevelStarType.TIME && collectList[i].type != LevelStarType.ROUND) {
						if (collectList[i].type == LevelStarType.DISTANCE) {
							collectDistance.Add(i);
						}else
							collectIndList.Add(i);
					}
				}
				if (collectIndList.Count <= 0 && collectDistance.Count <= 0) {
					isShowItem = false;
					return;
				}
				// Each distance index is inserted at the front, so distance goals come first in
				// reverse order: goals [dist0, B, dist2] become [2, 0, 1].
				for (i = 0; i < collectDistance.Count; i++) {
					collectIndList.Insert(0, collectDistance[i]);
				}
				//移动生成对象
				collectItemList = new GameViewCollectItem[ collectIndList.Count ];
				collectItemList[ 0 ] = collectItemPrefab.GetComponent<GameViewCollectItem>();
				for ( i = 1 ; i < collectIndList.Count ; i++ ) {
					collectItemList[ i ] = ( Instantiate( collectItemPrefab ) as GameObject ).GetComponent<GameViewCollectItem>();
					//父对象
					collectItemList[ i ].transform.parent = collectItemPrefab.transform.parent;
					//位置
					collectItemList[ i ].transform.localPosition = collectItemPrefab.transform.localPosition + new Vector3( 0, collectItemGap * i );
					//旋转
					collectItemList[ i ].transform.localRotation = Quaternion.identity;
					//大小
					collectItemList[ i ].transform.localScale = Vector3.one;
				}
				// Only cloned slots get a label here, showing current and total; when no type
				// matches, the icon lookup leaves the prefab's icon.
				for ( i = 1 ; i < collectIndList.Count ; i++ ) {
					collectItemList[ i ].countLab.SetValue( "" , collectList[collectIndList[i]].curr , "P" + collectList[collectIndList[i]].total );
					for ( int j = 0 ; j < LevelStarTypeVO.instance.spriteStarType.Length ; j++ ) {
						if (LevelStarTypeVO.instance.spriteStarType[ j ] == collectList[collectIndList[i]].type ) {
							collectItemList[ i ].iconSpr.spriteName = LevelStarTypeVO.instance.spriteTypeName[ j ];
							break;
						}
					}
				}
			}
			else if (PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.Other) {
				for (i = 0; i < collectList.Length; i++) {
					if (collectList[i].type != LevelStarType.TIME && collectList[i].type != LevelStarType.ROUND) {
						if (collectList[i].type == LevelStarType.DISTANCE) {
							collectDistance.Add(i);
						}else
							collectIndList.Add(i);
					}
				}
				if (collectIndList.Count <= 0 && collectDistance.Count <= 0) {
					isShowItem = false;
					return;
				}
				for (i = 0; i < collectDistance.Count; i++) {
					collectIndList.Insert(0, collectDistance[i]);
				}
				//移动生成对象
				collectItemList = new GameViewCollectItem[ collectIndList.Count ];
				collectItemList[ 0 ] = collectItemPrefab.GetComponent<GameViewCollectItem>();
				for ( i = 1 ; i < collectIndList.Count ; i++ ) {
					collectItemList[ i ] = ( Instantiate( collectItemPrefab ) as GameObject ).GetComponent<GameViewCollectItem>();
					//父对象
					collectItemList[ i ].transform.parent = collectItemPrefab.transform.parent;
					//位置
					collectItemList[ i ].transform.localPosition = collectItemPrefab.transform.localPosition + new Vector3( 0, collectItemGap * i );
					//旋转
					collectItemList[ i ].transform.localRotation = Quaternion.identity;
					//大小
					collectItemList[ i ].transform.localScale = Vector3.one;
				}
				for ( i = 1 ; i < collectIndList.Count ; i++ ) {
					collectItemList[ i ].countLab.SetValue( "" , collectList[collectIndList[i]].curr , "P" + collectList[collectIndList[i]].total );
					for ( int j = 0 ; j < LevelStarTypeVO.instance.spriteStarType.Length ; j++ ) {
						if (LevelStarTypeVO.instance.spriteStarType[ j ] == collectList[collectIndList[i]].type ) {
							collectItemList[ i ].iconSpr.spriteName = LevelStarTypeVO.instance.spriteTypeName[ j ];
							break;
						}
					}
				}
			}
		}
		else {
			// Update path: slot i shows goal collectIndList[i].
			for (i = 0 ; i < collectIndList.Count ; i++ ) {
				// Distance goals show only the current number on both the slot and the meter.
				if( collectList[ collectIndList[ i ] ].type == LevelStarType.DISTANCE ) {
					collectItemList[ i ].countLab.SetValue( collectList[collectIndList[i]].curr);
					m_meterNum.SetValue(collectList[collectIndList[i]].curr);
				} else {
					if (PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.Other) {
						// Reaching 100 in Other levels stops play: the editor logs and pauses, and
						// other platforms quit the application.
						if (collectList[collectIndList[i]].curr >= 100) {
							if (Application.platform == RuntimePlatform.WindowsEditor) {
								Debug.LogError("已收集话费100元");
								Debug.Break();
							} else {
								Application.Quit();
							}
						}
						// Announces only increases: going from 5 to 8 shows a gain of 3 and moves
						// the baseline to 8.
						if (collectList[collectIndList[i]].curr > last_HuaFei_Count) {
							int addVal = collectList[collectIndList[i]].curr - last_HuaFei_Count;
							string str = "获得话费：" + addVal + "元";
							UIManager.instance.ShowAlertTip (str);
							last_HuaFei_Count = collectList[collectIndList[i]].curr;
						}
						huaFeiCountTxt = "" + collectList[collectIndList[i]].curr;
						HuaFeiLable.text = string.Format(huaFeiTxt, collectList[collectIndList[i]].curr);
					} else {
						collectItemList[ i ].countLab.SetValue( "" , collectList[collectIndList[i]].curr, "" );
						m_meterNum.SetValue(collectList[collectIndList[i]].curr);
					}
				}
				//收集物进度条数值表现
				float toPos;
				// Target fill is the amount, capped at its total, over the third star value: 150
				// of 400 gives 0.375, and the light targets y 112.5.
				if(collectList[collectIndList[i]].curr < collectList[collectIndList[i]].total)
					toPos = collectList[collectIndList[i]].curr * 1F / dataLevel.StarValue ()[2];
				else
					toPos = collectList[collectIndList[i]].total * 1F / dataLevel.StarValue ()[2];
				float fromPos = m_progressBar.fillAmount;
				m_progressBar.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * m_damping);
				toPos *= 300;
				fromPos = m_light.transform.localPosition.y;
				Vector3 trans = m_light.transform.localPosition;
				trans.y = Mathf.Lerp(fromPos, toPos, Time.deltaTime * m_damping);
				m_light.transform.localPosition = trans;
				// Each star explosion starts once: the activeSelf check stops it from restarting
				// on later frames.
				for (int j = 0; j < 3; j++) {
					if(collectList[collectIndList[i]].curr >= dataLevel.StarValue ()[j]){
						if(!m_starsExplorsion [j].activeSelf){
							m_starsExplorsion [j].SetActive(true);
							m_starsExplorsion [j].GetComponent<ParticleSystem>().Play();
						}
					}
				}
			}
		}
	}

	//设置能源值
	public void SetEnergy(float val, float totalVal){
		float fromPos = energySprite.fillAmount;
		float toPos = val / totalVal;
		//进度条速度
		energySprite.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * 10F);
		Vector3 trans = m_slideSprite.transform.localPosition;
		trans.x = 570 * energySprite.fillAmount;
		m_slideSprite.transform.localPosition = trans;
	}

	/// <summary>
	/// Index 0 of the avatar data is the player, whose rank and life are read unconditionally, so
	/// at least one entry is required. The road, rank and PVP lists must be at least as long as the
	/// data.
	/// </summary>
	public void SetAvatarData( AvatarLevelViewVO[] _avatarData ) {
		if (m_skill && _avatarData.Length > 0) {
			m_skill = false;
		}
		if ( m_road.activeSelf ) {
			int i;
			for ( i = 0 ; i < _avatarData.Length ; i++ ) {
				// Road markers are activated and given hero sprites only on the first call with
				// data.
				if(m_avatarDataName){
					roadMapAvatarList[i].gameObject.SetActive(true);
					roadMapAvatarList[i].gameObject.GetComponent<UISprite>().spriteName = "hero" + (_avatarData[i].id - 100);
				}
				Vector3 trans = roadMapAvatarList[ i ].localPosition;
				trans.x = _avatarData[ i ].roadScale * roadMapLengthMax - 485.1f;
				roadMapAvatarList[ i ].localPosition = trans;
			}
			if(_avatarData.Length > 0) m_avatarDataName = false;
		}
		//排名
	    if(rankObj.activeSelf){
			SetRank(true, _avatarData[0].rank , _avatarData.Length );
		}
		if (m_rankName.activeSelf) {
			for ( int i = 0 ; i < _avatarData.Length ; i++ ) {
				if(m_avatarDataRankName){
					m_rankBackground[i].gameObject.SetActive(true);
					m_rankBackground[i].transform.FindChild("Name").gameObject.GetComponent<UISprite>().spriteName = "xiong" + (_avatarData[i].id - 100);
				}
				// A lower rank gets a higher depth (rank 1 has depth 14), so the leader draws on
				// top; each row eases toward its rank's y with x fixed at -94.
				m_rankBackground[i].spriteName = "rank"+_avatarData[i].rank;
				m_rankBackground[i].MakePixelPerfect();
				m_rankBackground[i].depth = 15 - _avatarData[i].rank;
				float fromPos = m_rankBackground[i].transform.localPosition.y;
				float toPos = 0;
				toPos = -(_avatarData[ i ].rank - 1) * rankPanelMoveDistance;
				m_rankBackground[i].transform.localPosition = new Vector3(-94, Mathf.Lerp(fromPos, toPos, Time.deltaTime * 10), 0);
			}
			m_avatarDataRankName = false;
		}else if (pvpRankName.activeSelf) {//PVP头像排名
			// playerRank is a two-column table, so Length / 2 is the row count; column 1 receives
			// each avatar's rank, and the data must have at least that many entries.
			for (int i = 0; i < UILocalData.playerRank.Length / 2; i++) {
				UILocalData.playerRank [i, 1] = _avatarData [i].rank;
			}
			for ( int i = 0 ; i < _avatarData.Length ; i++ ) {
				pvpRankBackground[i].spriteName = "rank"+_avatarData[i].rank;
				pvpRankBackground[i].MakePixelPerfect();
				pvpRankBackground[i].depth = 15 - _avatarData[i].rank;
				float fromPos = pvpRankBackground[i].transform.localPosition.y;
				float toPos = 0;
				toPos = -(_avatarData [i].rank - 1) * rankPanelMoveDistance;
				pvpRankBackground[i].transform.localPosition = new Vector3(-94, Mathf.Lerp(fromPos, toPos, Time.deltaTime * 10), 0);
			}
			m_avatarDataRankName = false;
		}
		UpdatePlayerLife(_avatarData [0].life, _avatarData [0].lifeMax);
	}

	/// <summary>
	/// Head sprite is the prefix plus the avatar index.
	/// </summary>
	void SetHeadIcon(int iconInd){
		headIcon.spriteName = headIconTag + iconInd;
	}
	//设置生命文本
	public void UpdatePlayerLife(float lifeCurr, float lifeMax) {
		if( lifeLab ){
			lifeLab.text = lifeCurr + "/" + lifeMax;
		}
		if( lifePro ){
			lifePro.fillAmount = lifeCurr / lifeMax;
		}
	}
	/// <summary>
	/// 设置游戏过程路线图长度
	/// </summary>
	public void SetRoadLength( float[] avatarRoadLength ) {
		int i = 0;
		if(!isInit){
			isInit = true;
			for (i = 0; i < avatarRoadLength.Length; i++) {
				roadMapAvatarList[i].gameObject.SetActive(true);
			}
		}
		for ( i = 0 ; i < avatarRoadLength.Length ; i++ ) {
			Vector3 trans = roadMapAvatarList[ i ].localPosition;
			trans.x = avatarRoadLength[ i ] * roadMapLengthMax - 485.1f;
			roadMapAvatarList[ i ].localPosition = trans;
		}
	}
	/// <summary>
	/// 设置游戏过程路线图路线朝向
	/// </summary>
	public void SetRoadDirection( RoadDirectionType roadDirection ) {
		
	}
	/// <summary>
	/// 设置图片连击图片
	/// </summary>
	private void SetCombo( int killType , string str , string str1 , string str2) {	
		comboTween.PlayMove( killType , new string[] { str, str1 ,str2 } );
	}
	private void SetCombo( string str , int count ) {	
		// Plays slot 0 with the tag and an "x count" suffix, so 3 becomes "x 3".
		comboTween.PlayMove(0, new string[] { str, "x "+count } );
	}
	public void SetCombo( ComboType type, int count ) {
		SetCombo( comboTag[ (int)type ], count );
	}

	/// <summary>
	/// Runs the base update first, then the cooldown, the skill panel slide, the skill point and
	/// the try-time text.
	/// </summary>
	protected override void OnUpdate () {
		base.OnUpdate ();
		CheckCd();
		showSkill();
		skillPointRun();
		GetTryTime();
	}

	/// <summary>
	/// Eases the skill point toward m_skillVec3 at 5 times deltaTime; within 1 unit it snaps back
	/// to (8,9) and hides until SkillStopTime shows it again.
	/// </summary>
	private void skillPointRun(){
		if (skill_run) {
			Vector3 trans = m_skillPoint.transform.localPosition;
			trans.z = 0f;
			if( Vector3.Distance( m_skillPoint.transform.localPosition ,m_skillVec3 ) <= 1f ){
				m_skillPoint.transform.localPosition = new Vector3(8,9);
				m_skillPoint.SetActive( false );
			}else{
				trans.x = Mathf.Lerp( trans.x , m_skillVec3.x , Time.deltaTime * 5 );
				trans.y = Mathf.Lerp( trans.y , m_skillVec3.y , Time.deltaTime * 5 );
				m_skillPoint.transform.localPosition = trans;
			}
		}
	}
	
	//技能栏显示
	public void showSkill() {
		if (skill_hero.gameObject.activeSelf) {
			//进度条移动的距离  skill_show 显示
			float pos = skill_show ? 264 : -266;
			//当前栏目的位置
			Vector3 tmpVec = skill_hero.gameObject.transform.localPosition;
			//Y起始位置,终点y轴位置，向前滚动
			tmpVec.x = Mathf.Lerp( tmpVec.x , pos , Time.deltaTime * 10 );
			skill_hero.transform.localPosition = tmpVec;
		} 
	}
	/// <summary>
	/// 更新图片连击得分
	/// </summary>
	public void AddScore( ScoreTipType type , int id , int score ) {
		scoreTween.PlayMove( 0  , new string[] { scoreTag[scoreStartInd[ (int)type ] + id] , "+" + score});
	}
	/// <summary>
	/// 初始化字符串
	/// </summary>
	void InitTag() {
		speedSprTag = GetSpriteTag( speedSprArr[ 0 ].spriteName );
		roundCurrTag = GetSpriteTag( roundCurr.spriteName );
		roundTotalTag = GetSpriteTag( roundTotal.spriteName );
		timeSprTag = GetSpriteTag( timeSprArr[ 0 ].spriteName );
	}
	/// <summary>
	/// 取出去掉最后一个字符串
	/// </summary>
	string GetSpriteTag( string nameStr ) {
		return nameStr.Substring( 0 , nameStr.Length - 1 );
	}

	//获取LevelVO中HeroID
	private int GetHeroID() {
		return GameDataManager.getVali(G_DataType.Game_SelectAvatar);
	}
	/// <summary>
	/// 技能按钮互斥
	/// </summary>
	public void SkillAddFruit(bool isCD , float timeVal , float timeTotal , LevelStarType starType ) {
		skill_skillIcon.gameObject.SetActive( true );
		float fromPos = skill_skillCD.fillAmount;
		float toPos = timeVal / timeTotal;
		//进度条速度
		skill_skillCD.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * 20);
		if (!isCD) {
			skill_tempTime = skill_time;
			skill_light.particleSystem.Play();
		}
		skill_show = skill_tempTime > 0 ? true : false;
		skill_tempTime = Mathf.Max( 0 , skill_tempTime - Time.deltaTime );
	}
	/// <summary>
	/// While cooling down the panel hides and the fill eases; once ready the fill is full, the
	/// panel shows, and the light plays once on that switch.
	/// </summary>
	public void SkillAutoSpeedUp (bool isCD , float timeVal , float timeTotal ) {
		skill_skillIcon.gameObject.SetActive( true );
		if (isCD) {
			skill_skillCD.gameObject.SetActive(true);
			float fromPos = skill_skillCD.fillAmount;
			float toPos = timeVal / timeTotal;
			//进度条速度
			skill_skillCD.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * 20);
			skill_show = false;
			if (skill_showLight) {
				skill_showLight = false;
			}
		} else {
			skill_skillCD.gameObject.SetActive(false);
			skill_skillCD.fillAmount = 1;
			skill_show = true;
			if (!skill_showLight) {
				skill_showLight = true;
				skill_light.particleSystem.Play();
			}
		}
		skill_tempTime = Mathf.Max( 0 , skill_tempTime - Time.deltaTime );
	}

	/// <summary>
	/// Same flow as SkillAutoSpeedUp, and also swaps the fuel slider for the stop-fuel effect while
	/// the skill is ready.
	/// </summary>
	public void SkillStopFuel (bool isCD , float timeVal , float timeTotal ) {
		skill_skillIcon.gameObject.SetActive( true );
		if (isCD) {
			skill_skillCD.gameObject.SetActive(true);
			float fromPos = skill_skillCD.fillAmount;
			float toPos = timeVal / timeTotal;
			//进度条速度
			skill_skillCD.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * 20);
			skill_EffectStopFuel.SetActive(false);
			m_slideSprite.SetActive(true);
			skill_show = false;
			if (skill_showLight) {
				skill_showLight = false;
			}
		} else {
			skill_skillCD.gameObject.SetActive(false);
			skill_skillCD.fillAmount = 1;
			skill_EffectStopFuel.SetActive(true);
			m_slideSprite.SetActive(false);
			skill_show = true;
			if (!skill_showLight) {
				skill_showLight = true;
				skill_light.particleSystem.Play();
			}
		}
		skill_tempTime = Mathf.Max( 0 , skill_tempTime - Time.deltaTime );
	}
	//时间停止
	public void SkillStopTime (bool isCD , float timeVal , float timeTotal ) {
		skill_skillIcon.gameObject.SetActive( true );
		skill_run = true;
		if (isCD) {
			skill_skillCD.gameObject.SetActive(true);
			float fromPos = skill_skillCD.fillAmount;
			float toPos = timeVal / timeTotal;
			//进度条速度
			skill_skillCD.fillAmount = Mathf.Lerp(fromPos, toPos, Time.deltaTime * 20);
			skill_show = false;
			if (skill_showLight) {
				skill_showLight = false;
				skill_ice.SetActive(false);
				skill_disappear.SetActive(true);
				skill_disappear.particleSystem.Play();
			}
		} else {
			skill_skillCD.gameObject.SetActive(false);
			skill_skillCD.fillAmount = 1;
			m_skillPoint.SetActive(true);
			m_skillVec3 = new Vector3(-1354,435);
			skill_show = true;
			if (!skill_showLight) {
				skill_showLight = true;
				skill_light.particleSystem.Play();
				skill_ice.SetActive(true);
				skill_ice.particleSystem.Play();
				skill_disappear.SetActive(false);
			}
		}
		skill_tempTime = Mathf.Max( 0 , skill_tempTime - Time.deltaTime );
	}


	/// <summary>
	/// Caches the prefab's transform and object and hides it, so clones start inactive until
	/// SetAvatarLife activates them.
	/// </summary>
	private void InitAvatarLife() {
		lifeItemPrefab.trans = lifeItemPrefab.transform;
		lifeItemPrefab.gameObj = lifeItemPrefab.gameObject;
		lifeItemPrefab.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Shows one life bar per NPC with lifeShow set. Entry 0 is skipped, and pooled bars are reused
	/// in order. An empty list returns before lifeVOList is stored.
	/// </summary>
	public void SetAvatarLife( AvatarLifeViewVO[] lifeViewList ) {
		if (lifeViewList.Length < 1) {
			return;
		}
		lifeVOList = lifeViewList;
		int lifeItemIndex = 0;
		AvatarLifeViewVO avatarViewVO;
		for (int i = 1; i < lifeViewList.Length; i++) {
			avatarViewVO = lifeViewList[i];
			if( avatarViewVO.lifeShow ){
				GameViewAvatarLifeItem lifeItem;
				// The pool grows only when every existing bar is in use this frame.
				if ( lifeItemList.Count == lifeItemIndex ) {
					GameObject itemObj = (GameObject)GameObject.Instantiate( lifeItemPrefab.gameObject );
					itemObj.SetActive( true );
					lifeItem = itemObj.GetComponent<GameViewAvatarLifeItem>();
					lifeItemList.Add( lifeItem );
					lifeItem.trans = lifeItem.transform;
					lifeItem.gameObj = itemObj;
					
					lifeItem.trans.parent = lifeItemParentTrans;
					
					lifeItem.trans.localPosition = Vector3.one;
				} else {
					lifeItem = lifeItemList[lifeItemIndex];
					lifeItem.gameObject.SetActive( true );
				}
				lifeItemIndex ++;
				// Places the bar above the avatar by lifeSprGap and shrinks it with distance.
				lifeItem.trans.localPosition = avatarViewVO.pos + Vector3.up * lifeSprGap;
				lifeItem.trans.localScale = Vector3.one * Mathf.Lerp( 1, lifeMinScale, Mathf.InverseLerp( 0, lifeMaxDistance, avatarViewVO.distance));
				float lifeCurr = avatarViewVO.lifeCurr;
				float lifeMax = avatarViewVO.lifeMax;
				lifeItem.pro.fillAmount = lifeCurr / lifeMax;
			}
		}
		
		// Bars not used this frame are hidden and parked at x -128 for later reuse.
		for (int i = lifeItemIndex; i < lifeItemList.Count; i++) {
			//移动
			lifeItemList[ i ].gameObj.SetActive( false );
			lifeItemList[ i ].trans.localPosition = new Vector3( -128f, 0, 0 );
		}
	}
	
	/// <summary>
	/// Floats "-lifeVal" through the NPC hurt tween.
	/// </summary>
	public void RemoveLife( int avatarLifeListInd , int lifeVal , bool isBig ) {
		hurtTweenSrc.PlayMove( 0 , new string[]{ "-" + lifeVal } );
	}
	/// <summary>
	/// Gains use tween slot 1 and losses slot 0 with the absolute value; zero shows nothing.
	/// </summary>
	public void PlayerAddLife( int lifeVal ){
		if (lifeVal > 0) {
			playerLifeTweenSrc.PlayMove( 1 , new string[]{ "+" + lifeVal } );
		} else if( lifeVal < 0 ){
			playerLifeTweenSrc.PlayMove( 0 , new string[]{ "-" + Mathf.Abs( lifeVal ) } );
		}
	}
	
	/// <summary>
	/// Shows the ghost name first and the revive text last, the reverse order of KillGhost.
	/// </summary>
	public void GhostReset( int ghostIconInd , string ghostName) {
		KillTip( ghostName , ghostIconInd , ghostResetTag );
	}

	/// <summary>
	/// Shows the reward (if the level has one), the kill text and the kill-count icon, in that
	/// order.
	/// </summary>
	public void KillGhost( int ghostIconInd, int killCount, string ghostName ) {
		ShowKillNpcReward();
		KillTip( killTipTag , ghostIconInd , ghostName );
		ShowKillIcon( killCount );
	}
	void KillTip( string str1 , int ghostInd , string str2 ) {
		SetCombo( killTweenInd , str1 , killIconNameList[ ghostInd ] , str2 );
	}

	public void KillPlebs( int killCount ) {
		ShowKillIcon( killCount );
	}

	/// <summary>
	/// Restarts the fade and scale tweens from the beginning so that rapid kills replay them.
	/// </summary>
	void ShowKillIcon( int killCount ) {
		float count = Mathf.Min( killCount , killCountMax );
		count /= killCountMax;
		killIocn.fillAmount = count;
		killAlphaTween.ResetToBeginning();
		killAlphaTween.PlayForward();
		killScaleTween.ResetToBeginning();
		killScaleTween.PlayForward();
	}
	
	/// <summary>
	/// Takes a pooled tip and flies it from start to end with the shared curve and duration.
	/// </summary>
	public void RepeatTip( Vector3 startPosval, Vector3 endPosVal, Vector2 sizeVal, string sprName , UIAtlas _atlas = null ) {
		RepeatTipItem repeatTip = GetRepeatTip();
		repeatTip.InitItem( repeatCurve , repeatTime , this );
		repeatTip.StartMove( startPosval , endPosVal , sizeVal , sprName , _atlas );
	}
	
	/// <summary>
	/// The index is the enum value minus one, clamped per list. HUAFEI tips use the phone sprite
	/// matching count from the phone atlas; all other types use the repeat sprite list.
	/// </summary>
	public void RepeatTip( ItemRepeatType repeatType , int count, Vector3 vec ) {
		int i = (int)repeatType - 1;
		RepeatTipItem repeatTip = GetRepeatTip();
		repeatTip.InitItem( repeatCurve , repeatTime , this );
		if (repeatType == ItemRepeatType.HUAFEI) {
			repeatTip.StartMove( vec , repeatEndPointList[ Mathf.Min( i , repeatEndPointList.Length - 1 ) ] , repeatSizeList[ Mathf.Min( i , repeatSizeList.Length - 1 ) ] , SetPhoneSprite(count) , phoneCardSpriteAtlas );
		} else {
			repeatTip.StartMove( vec , repeatEndPointList[ Mathf.Min( i , repeatEndPointList.Length - 1 ) ] , repeatSizeList[ Mathf.Min( i , repeatSizeList.Length - 1 ) ] , repeatSprintList[ Mathf.Min( i , repeatSprintList.Length - 1 ) ] , null );
		}
	}
	/// <summary>
	/// Returns the first sprite whose trailing number equals the count, or an empty name when none
	/// matches.
	/// </summary>
	private string SetPhoneSprite(int _count) {
		for (int i = 0; i < phoneCardSpriteName.Length; i++) {
			if (GetPhoneSpriteNum(phoneCardSpriteName[i]) == _count) {
				return phoneCardSpriteName[i];
			}
		}
		return "";
	}
	
	/// <summary>
	/// Reads the digits at the end of the name, so "card50" gives 50; a name without trailing
	/// digits makes int.Parse throw.
	/// </summary>
	private int GetPhoneSpriteNum(string _name) {
		string _names = "";
		for (int i = _name.Length - 1; i >= 0; i--) {
			if (_name[i] >= '0' && _name[i] <= '9') {
				_names = _name[i] + _names;
			} else {
				break;
			}
		}
		return int.Parse(_names);
	}
	//还池
	public void ReturnRepeatTip( RepeatTipItem item ) {
		repeatTipPool.Add( item.gameObject );
		item.gameObject.SetActive( false );
	}
	//获取
	private RepeatTipItem GetRepeatTip() {
		if (repeatInit) {
			repeatInit = false;
			repeatTipPool.Add( repeatTipSrc );
			repeatTipSrc.transform.localPosition = Vector3.zero;
			repeatTipSrc.transform.localScale = Vector3.one;
			repeatTipSrc.transform.localRotation = Quaternion.identity;
		}
		GameObject tipObj = null;
		if ( repeatTipPool.Count > 0 ) {
			tipObj = repeatTipPool[ repeatTipPool.Count - 1 ];
			repeatTipPool.RemoveAt( repeatTipPool.Count - 1 );
		} else {
			tipObj = GameObject.Instantiate( repeatTipSrc.gameObject ) as GameObject;
			tipObj.transform.parent = repeatTipSrc.transform.parent;
			tipObj.transform.localPosition = Vector3.zero;
			tipObj.transform.localScale = Vector3.one;
			tipObj.transform.localRotation = Quaternion.identity;
		}
		tipObj.SetActive( true );
		return tipObj.GetComponent< RepeatTipItem >();
	}

	/// <summary>
	/// Passing 0 means the selected weapon. Id 0 shows the empty sprite; each paired weapon family
	/// maps to its repeat type and any other id uses STAR. The upgrade button is refreshed
	/// afterwards.
	/// </summary>
	public void UpdateWeaponIcon(int _weaponId = 0) {
		int _id = -1;
		if (_weaponId == 0) _id = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
		else _id = _weaponId;
		if (_id == 0) {
			attackWeaponIcon.spriteName = attackWeaponEmpty;
		} else {
			ItemRepeatType _repeatType = ItemRepeatType.STAR;
			if (_id == DataItemID.weapon_PingDiGuo_1 || _id == DataItemID.weapon_PingDiGuo_2) {
				_repeatType = ItemRepeatType.ICE;
			} else if (_id == DataItemID.weapon_LangYaBang_1 || _id == DataItemID.weapon_LangYaBang_2) {
				_repeatType = ItemRepeatType.BIUU;
			} else if (_id == DataItemID.weapon_DunPai_1 || _id == DataItemID.weapon_DunPai_2) {
				_repeatType = ItemRepeatType.FIRE;
			} else if (_id == DataItemID.weapon_ChuiZi_1 || _id == DataItemID.weapon_ChuiZi_2) {
				_repeatType = ItemRepeatType.FIRECRACKERS;
			}
			attackWeaponIcon.spriteName = repeatSprintList[ Mathf.Min( (int)_repeatType - 1 , repeatSprintList.Length - 1 ) ];
		}
		ShowWeaponUpgradeButton();
	}
	
	/// <summary>
	/// Shows or hides the target marker and switches the button tweens to match.
	/// </summary>
	public void SetAttackTarget( bool isShow , Vector3 val ) {
		attackTarget.gameObject.SetActive( isShow );
		attackTarget.localPosition = val;
		SetAttackAllowTween(isShow);
	}

	/// <summary>
	/// The attack effect and the speed item pulse alternate: the speed item pulses only while
	/// attacking is not allowed.
	/// </summary>
	public void SetAttackAllowTween(bool isShow) {
		if (attackEffect != null) {
			attackEffect.SetActive(isShow);
		}
		if (attackAllowTween != null) {
			if (!isShow) {
				attackAllowTween.transform.localScale = Vector3.one;
			}
			attackAllowTween.enabled = isShow;
		}
		SetSpeedupTween(!isShow);
	}

	/// <summary>
	/// The first press may switch to the trial weapon or open the try purchase. Afterwards, no
	/// weapon opens a weapon offer and pauses; with a weapon, the press attacks and counts a
	/// charge.
	/// </summary>
	public void OnClickAttack() {
		if (!PortMgr.portGame.CheckAttackButtonIsOpen()) return;
		if (isFirstPress) {
			isFirstPress = false;
			ResignEvent();
			// && binds tighter than ||: a try must be running, and either no weapon is selected or
			// the selected weapon is the try item.
			if (GameDataManager.getVali (G_DataType.Game_SelectWeapon) == 0 && TrySystem.instance.ContinueTry () || (TrySystem.instance.ContinueTry () && GameDataManager.getVali (G_DataType.Game_SelectWeapon) == TrySystem.instance.GetTryItem ())) {
				int _tryItem = TrySystem.instance.GetTryItem ();
				// Switches to the try item only when it differs from the selection.
				if (_tryItem != 0 && GameDataManager.getVali (G_DataType.Game_SelectWeapon) != _tryItem) {
					GameDataManager.setVal (G_DataType.Game_SelectWeapon, _tryItem);
					PortMgr.portGame.WeaponBuy (true);
					instance.UpdateWeaponIcon ();
					SignCloseFuncToTrySystemEvent ();
				}
			} else if (isCanBuy) {
				isFirstPress = true;
				PauseButtonDisable();
				PortMgr.portGame.PauseManager_SetPause(true);
				BuyTryItem(GameDataManager.getVali(G_DataType.Game_SelectWeapon));
				return;
			}
		}

		int _weaponId = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
		if (_weaponId == 0) {
			int _need = GetNeedBuyWeaponId();
			PortMgr.portUI.GameViewBuyWeapon(_need);
			PortMgr.portGame.PauseManager_SetPause(true);
		} else {
			PortMgr.portGame.CharhelperSetAttack();
			GameDataManager.addCostItem( ItemID.WEAPON_CHARGE_COUNT );
		}
	}

	/// <summary>
	/// Prices the weapon at its first level and starts the SDK purchase with OnBuyTryWeapon as
	/// callback.
	/// </summary>
	private void BuyTryItem(int _weaponId) {
		int _equipLevel = ((DataEquipVO)DataCenter.GetDataWeapon( _weaponId )).level1Id;
		int _price = ((DataEquipLevelVO)DataCenter.GetDataWeaponLevel( _weaponId , _equipLevel )).price;
		SDKBuy.instance.ItemBuy( _weaponId , 1 , _price , new SDKBuyHandle( OnBuyTryWeapon ) , PayPos.试用武器 );
	}

	/// <summary>
	/// 试用弹出框
	/// </summary>
	/// <param name="_isSucceed">If set to <c>true</c> is succeed.</param>
	public void OnBuyTryWeapon( bool _isSucceed ) {
		if (_isSucceed) {
			isTryBuyEnable = true;
			isCanBuy = false;
			isFirstPress = false;
			DataItemCenter.AddItemCount(GameDataManager.getVali(G_DataType.Game_SelectWeapon), 1);
			CloseTryPanel();
			TrySystem.instance.StopTry();
			UpdateWeaponIcon();
		}
		PauseButtonEnable();
		PortMgr.portGame.PauseManager_SetPause(false);
	}

	/// <summary>
	/// Random.Range with integers excludes the upper bound, so any index of weaponBuyIdList can be
	/// picked.
	/// </summary>
	private int GetNeedBuyWeaponId() {
		if (TrySystem.instance.CheckCanStartTry (1100)) {
			return DataItemCenter.GetTrialWeaponId ();
		}
		return weaponBuyIdList [UnityEngine.Random.Range (0, weaponBuyIdList.Length)];
	}

	/// <summary>
	/// Try-event handler: when the weapon is not owned and not yet bought here, the next attack
	/// press goes back to the buy prompt.
	/// </summary>
	public void ActiveCheckTry() {
		if (DataItemCenter.GetItemCount(GameDataManager.getVali(G_DataType.Game_SelectWeapon)) > 0) return;
		if (!isTryBuyEnable) {
			isFirstPress = true;
			isCanBuy = true;
		}
	}

	/// <summary>
	/// 开始游戏加载积分变量
	/// </summary>
	public void ShowScoreThing() {
		DataLevelVO dataLevel = dataLevelVO;
		print("GameDataManager.getVali(G_DataType.Game_Level): " + GameDataManager.getVali(G_DataType.Game_Level));
		switch (dataLevel.levelType ) {
		//迷雾追踪
		case LevelType.StarHunt:
			m_road.SetActive(true);
			rank.SetActive(true);
			m_rankName.SetActive(true);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(false);
			skill_skillIcon.spriteName = "jingsu";
			break;
		//话费游戏
		case LevelType.PhoneCardOffice:
			SetKillNpcShowReward(ItemRepeatType.PHONECARD);
			m_road.SetActive(false);
			energy.SetActive(true);
			gainThing.SetActive(false);
			m_rankName.SetActive(false);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(true);
			m_meterGroup.SetActive(true);
			skill_skillIcon.spriteName = "nengliang";
			canSetCollect = true;
			break;
		//极速先锋
		case LevelType.TimeEnd:
			SetKillNpcShowReward(ItemRepeatType.SPEEDUP);
			m_rankName.SetActive(false);
			m_time.SetActive(false);
			m_road.SetActive(true);
			m_timeglass.SetActive(true);
			m_starsProgress.SetActive(false);
			skill_skillIcon.spriteName = "shijian";
			canSetCollect = true;
			break;
		//极限地铁
		case LevelType.YenOff:
			gainThing.SetActive(true);
			m_rankName.SetActive(false);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(true);
			m_road.SetActive(true);
			skill_skillIcon.spriteName = "shuiguo";
			canSetCollect = true;
			break;
		//金库要塞
		case LevelType.MoneyWood:
			gainThing.SetActive(true);
			m_rankName.SetActive(false);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(true);
			m_road.SetActive(true);
			canSetCollect = true;
			break;
		//话费游戏
		case LevelType.Other:
			m_road.SetActive(false);
			energy.SetActive(true);
			gainThing.SetActive(false);
			m_rankName.SetActive(false);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(true);
			m_meterGroup.SetActive(false);
			HuaFeiObj.SetActive(true);
			for (int i = 0; i < m_stars.Count; i ++) {
				m_stars[i].SetActive(false);
			}
			skill_skillIcon.spriteName = "nengliang";
			canSetCollect = true;
			break;
		//pvp
		case LevelType.PVP:
			m_road.SetActive(true);
			rank.SetActive(true);
			pvpRankName.SetActive(true);
			m_time.SetActive(true);
			m_timeglass.SetActive(false);
			m_starsProgress.SetActive(false);
			skill_skillIcon.spriteName = "jingsu";
			pvpPlayerHeadIcon.spriteName = DataItemCenter.GetPvPHeadSprite("");
			pvpPlayerNameLable.text = DataItemCenter.GetPvPName("None");
			// Column 0 gets fixed values and column 1 zeros before SetAvatarData writes ranks; the
			// table needs at least four rows.
			UILocalData.playerRank [0, 0] = -1;
			UILocalData.playerRank [1, 0] = 0;
			UILocalData.playerRank [2, 0] = 1;
			UILocalData.playerRank [3, 0] = 2;
			UILocalData.playerRank [0, 1] = 0;
			UILocalData.playerRank [1, 1] = 0;
			UILocalData.playerRank [2, 1] = 0;
			UILocalData.playerRank [3, 1] = 0;
			for (int i = 0; i < pvpNpcHeadIcon.Length; i ++) {
				pvpNpcHeadIcon [i].spriteName = UILocalData.pvpNpcList [i].headIconSpriteName;
				pvpNpcName [i].text = UILocalData.pvpNpcList [i].name;
			}
			pvpSpeedUpTimesLable.gameObject.SetActive(true);
			SetPvPTimesLable();
			break;
		}
	}
	/// <summary>
	/// 调用Push
	/// </summary>
	public void CallPush(string callType, string[] list) {
		print("CallPush " + callType + "___" + list.Length);
		switch (callType) {
		case "激活界面":
			break;
		case "左按钮":
			teachLeftClickPushId = int.Parse(list [0]);
			break;
		case "右按钮":
			teachRightClickPushId = int.Parse(list [0]);
			break;
		}
	}
	/// <summary>
	/// 调用Push设置循环PushId
	/// </summary>
	/// <param name="nameVal">Name value.</param>
	/// <param name="pushId">Push identifier.</param>
	public void CallPushSetButtonEvent(string nameVal, int pushId) {
		switch (nameVal) {
		case "左按钮":
			teachLeftClickPushId = pushId;
			break;
		case "右按钮":
			teachRightClickPushId = pushId;
			break;
		case "加速按钮":
			speedupClickPushId = pushId;
			break;
		case "暂停按钮":
			pausePushId = pushId;
			break;
		}
	}
	/// <summary>
	/// 调用Push设置激活按钮
	/// </summary>
	public void CallPushSetActive(string btnStr, bool bln) {
		switch (btnStr) {
		case "左按钮":
			pushActiveLeftBtn.SetActive (bln);
			break;
		case "右按钮":
			pushActiveRightBtn.SetActive (bln);
			break;
		case "攻击按钮":
			// Stops the attack pulse before the attack hint is toggled.
			instance.SetAttackAllowTween(false);
			pushActiveAttackBtn.SetActive (bln);
			break;
		case "暂停按钮":
			isPauseOnBackEnable = bln;
			pushActivePauseBtn.SetActive (bln);
			pausePushBln = bln;
			break;
		case "加速按钮":
			speedupItemObj.SetActive(bln);
			UpdateSpeedupItem();
			break;
		}
	}
	//最后一回合
	public void ShowLastRound() {
		lastRoundObj.SetActive (true);
	}
	//最后一回合取消显示
	public void LastRoundEnd() {
		lastRoundObj.SetActive (false);
	}
	/// <summary>
	/// Resets the scale when stopping so that the button isn't left mid-pulse.
	/// </summary>
	private void SetSpeedupTween(bool isShow) {
		if (!isShow) speedupItemTween.transform.localScale = Vector3.one;
		speedupItemTween.enabled = isShow;
	}
	/// <summary>
	/// With the check, the item is hidden while level_Max count + 1 is below speedupOpenLevel:
	/// count 0 gives 1 &lt; 2 and hides it. This method never shows the item.
	/// </summary>
	public void ShowSpeedupItem(bool isCheck = false) {
		UpdateSpeedupItem();
		if (isCheck) {
			if(DataItemCenter.GetItemCount(DataItemID.level_Max) + 1 < speedupOpenLevel) {
				speedupItemObj.SetActive(false);
			}
		}
	}
	public void UpdateSpeedupItem() {
		speedupItemLab.text = "×" + DataItemCenter.GetItemCount(DataItemID.speedupItem);
	}
	/// <summary>
	/// 加速按钮可点击
	/// </summary>
	public void SetSpeedButtonOpen() {
		isSpeedButtonCanPress = true;
		SetCdBg(0);
	}
	/// <summary>
	/// 加速按钮不可点击
	/// </summary>
	public void SetSpeedButtonClose() {
		isSpeedButtonCanPress = false;
	}

	private void SetPvPTimesLable() {
		pvpSpeedUpTimesLable.text = string.Format(pvpTimesStr , pvpSpeedUpTimes);
	}

	/// <summary>
	/// In PVP a use is taken first. The button closes and the tutorial push fires; with an item
	/// owned it is used and the cooldown starts. Otherwise the use is given back, the game pauses
	/// and the gift view opens, and the button stays closed until SetSpeedButtonOpen.
	/// </summary>
	public void OnSpeedupClick() {
		if (!isSpeedButtonCanPress) return;
		if (dataLevelVO.levelType == LevelType.PVP) {
			if (pvpSpeedUpTimes <= 0) {
				UIManager.instance.ShowAlertTip(pvpSpeedAd);
				return;
			}
			pvpSpeedUpTimes--;
			SetPvPTimesLable();
		}
		SetSpeedButtonClose();
		//成功点击回调
		if (speedupClickPushId > 0) {
			PushManager.StartPush(speedupClickPushId);
		}
		if (DataItemCenter.GetItemCount (DataItemID.speedupItem) > 0) {
			PortMgr.portGame.CharHelperFlagsSpeedupItem ();
			DataItemCenter.AddItemCount (DataItemID.speedupItem, -1);
			UpdateSpeedupItem ();
			//开始CD
			StartSpeedCdCount ();
		} else {
			//道具次数返回
			pvpSpeedUpTimes++;
			SetPvPTimesLable();
			PauseButtonDisable();
			PortMgr.portGame.PauseManager_SetPause(true);
			UIManager.OpenView("GiftView", "GameView");
			// The free-gift check picks which gift id the gift view loads.
			if (DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment ())
				GiftView.instance.InitDataSprite (2006, GiftType.SPEED);
			else 
				GiftView.instance.InitDataSprite (2005, GiftType.SPEED);
		}
	}

	private void SetCdBg(float _fillAmont) {
		cdBgSprite.fillAmount = _fillAmont;
	}

	/// <summary>
	/// 检查Cd
	/// </summary>
	private void CheckCd() {
		if (!isOnCd) return;
		curCdTime -= Time.deltaTime;
		if (curCdTime <= 0f) {
			StopSpeedCdCount();
		}
		SetCdBg (curCdTime / cdTime);
	}
	/// <summary>
	/// 开始计算CD
	/// </summary>
	private void StartSpeedCdCount() {
		curCdTime = cdTime;
		isOnCd = true;
	}
	/// <summary>
	/// 停止计算CD
	/// </summary>
	private void StopSpeedCdCount() {
		isOnCd = false;
		SetSpeedButtonOpen ();
	}

	/// <summary>
	/// Removes the try handler only if ResignEvent added it.
	/// </summary>
	void OnDisable() {
		if (isTryEventResign)
			TrySystem.instance.ActiveTryHandleEvent -= ActiveCheckTry;
	}

	private void GetTryTime() {
		if( isTryEventResign )
			tryTimeLable.text = TrySystem.instance.GetSurplusTimeText();
	}

	/// <summary>
	/// 试用武器事件注册
	/// </summary>
	private void ResignEvent() {
		if (!isTryEventResign) {
			isTryEventResign = true;
			TrySystem.instance.ActiveTryHandleEvent += ActiveCheckTry;
		}
	}
	/// <summary>
	/// 显示试用面板
	/// </summary>
	public void ShowTryPanel() {
		isStartToShowTrySystem = true;
		tryPanelObj.SetActive(true);
		int _tryItem = TrySystem.instance.GetTryItem();
		if (_tryItem == 0) return;
		//进阶文本提示
		UILocalData.SetPayButton(ButtonType.永久获得, buyTryLableWord, null);
		CheckShowAdvanceLable(_tryItem);
	}
	/// <summary>
	/// 关闭试用面板
	/// </summary>
	public void CloseTryPanel() {
		isStartToShowTrySystem = false;
		tryPanelObj.SetActive(false);
	}
	/// <summary>
	/// 检测显示按钮价值消耗
	/// </summary>
	/// <param name="_itemId">Item identifier.</param>
	private void CheckShowAdvanceLable(int _itemId) {
		int priceID;
		if (DataItemCenter.CheckItemTag(_itemId, "avatar")) {
			priceID = ((DataEquipLevelVO)DataCenter.GetDataRoleLevel(((DataEquipVO)DataCenter.GetDataRole(_itemId)).level1Id)).price;
			CheckPayType(priceID);
		} else if (DataItemCenter.CheckItemTag(_itemId, "snowboard")) {
			priceID = ((DataEquipLevelVO)DataCenter.GetDataSnowboardLevel(((DataEquipVO)DataCenter.GetDataSnowboard(_itemId)).level1Id)).price;
			CheckPayType(priceID);
		} else if (DataItemCenter.CheckItemTag(_itemId, "weapon")) {
			priceID = ((DataEquipLevelVO)DataCenter.GetDataWeaponLevel(((DataEquipVO)DataCenter.GetDataWeapon(_itemId)).level1Id)).price;
			CheckPayType(priceID);
		}
	}
	/// <summary>
	/// 检测支付类型
	/// </summary>
	private void CheckPayType(int _priceId) {
		PayConfigItem _priceVO = PayConfigManager.getPayConfig(_priceId);
		if (_priceVO.priceInCoin > 0) {
			UILocalData.SetButtonAdvanceTxt(buyTryWeaponLable , _priceVO.priceInCoin , "购买需要{0}金币" , true );
		} else if (_priceVO.priceInDiamond > 0) {
			UILocalData.SetButtonAdvanceTxt(buyTryWeaponLable , _priceVO.priceInDiamond , "购买需要{0}钻石" , true );
		} else if (_priceVO.priceInFragment > 0) {
			UILocalData.SetButtonAdvanceTxt(buyTryWeaponLable , _priceVO.priceInMoney , "购买需要{0}钻石" , true );
		} else if (_priceVO.priceInMoney > 0) {
			UILocalData.SetButtonAdvanceTxt(buyTryWeaponLable , _priceVO.priceInMoney , "购买需要{0}元" , true );
		}
	}
	/// <summary>
	/// 显示购买按钮文本，已搁置
	/// </summary>
	private void ShowTryAdvanceObj() {
		tryAdvanceObj.SetActive( true );
	}
	
	private void InitTryAdvanceData() {
		
	}

	/// <summary>
	/// Button entry for buying the trial weapon: pauses and blocks input until OnBuyTryWeapon runs.
	/// </summary>
	public void BuyTryWeapon() {
		PauseButtonDisable();
		PortMgr.portGame.PauseManager_SetPause(true);
		BuyTryItem(GameDataManager.getVali(G_DataType.Game_SelectWeapon));
	}

	private void SignCloseFuncToTrySystemEvent() {
		if (isSignToTrySytem) return;
		isSignToTrySytem = true;
	}

	/// <summary>
	/// Repeated values are ignored; each object is shown only when its type list contains the new
	/// type.
	/// </summary>
	public void SetSpeedupType(SpeedUpType speedupType) {
		if (speedupOldType == speedupType) return;
		speedupOldType = speedupType;
		for (int i = 0; i < speedupActiveList.Length; i ++) {
			if (speedupActiveList [i].obj != null)
				speedupActiveList [i].obj.SetActive (Array.IndexOf (speedupActiveList [i].typeList, speedupType) == -1 ? false : true);
		}
	}

	/// <summary>
	/// Starts the V label cycle once, and only in Other levels outside Normal game mode.
	/// </summary>
	private void SetCanShowVLable() {
		if (PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.Normal)
			return;
		if (dataLevelVO.levelType == LevelType.Other) {
			if (canShowVLable)
				return;
			canShowVLable = true;
			ReadyToShowLable ();
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it would break the schedule.
	/// </summary>
	private void StartToShowVLable() {
		if (!canShowVLable) return;
		vLableObj.SetActive(true);
		ShowVName();
		ShowVTw();
	}

	private void ShowVTw() {
		nameLableTWP.ResetToBeginning();
		nameLableTWP.PlayForward();
	}

	private void ShowVName() {
		// Integer Random.Range excludes the upper bound, so the number runs from 1000 to 9998.
		int _minRandom = UnityEngine.Random.Range(1000 , 9999 );
		vNameLable.text = string.Format(VTxt , _minRandom);
	}

	/// <summary>
	/// Closing schedules the next appearance, so the label keeps cycling.
	/// </summary>
	public void CloseVLable() {
		vLableObj.SetActive(false);
		ReadyToShowLable();
	}

	/// <summary>
	/// Waits a random float time between minRVtime and maxRVtime before showing the label again.
	/// </summary>
	public void ReadyToShowLable() {
		if (instance == null || !canShowVLable || PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.Normal)
			return;
		float rTime = UnityEngine.Random.Range(minRVtime , maxRVtime);
		Invoke("StartToShowVLable", rTime);
	}

	/// <summary>
	/// Only for an owned weapon: at level 5 or above with class below 2 it offers evolution; below
	/// level 5 it offers one-key max level; otherwise the button is hidden.
	/// </summary>
	private void ShowWeaponUpgradeButton() {
		int _weaponId = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
		if (_weaponId == 0) return;
		if (DataItemCenter.GetItemCount(_weaponId) <= 0) return;
		DataWeaponVO _dataWeapon = DataCenter.GetDataWeapon(_weaponId);
		if (_dataWeapon.classLevel < 2 && DataItemCenter.GetItemLevel(_weaponId) >= 5) {// 满级加进阶按钮
			UILocalData.SetButtonAdvanceTxt(oneKeyUpgradeLable , PaymentManager.instance.getChargeItem(21).money , "进阶需要{0}元" , true );
			weaponUpgradeButton.SetActive(true);
			if (weaponUpgradeSpriteLable != null) {
				UILocalData.SetPayButton(ButtonType.进阶, null, weaponUpgradeSpriteLable);
			} else {
				UILocalData.SetPayButton(ButtonType.进阶, weaponUpgradeLable, null);
			}
		} else if (DataItemCenter.GetItemLevel(_weaponId) < 5) {// 一键满级按钮
			UILocalData.SetButtonAdvanceTxt(oneKeyUpgradeLable , PaymentManager.instance.getChargeItem(10).money , "一键满级需要{0}元" , true );
			weaponUpgradeButton.SetActive(true);
			if (weaponUpgradeSpriteLable != null) {
				UILocalData.SetPayButton(ButtonType.一键满级, null, weaponUpgradeSpriteLable);
			} else {
				UILocalData.SetPayButton(ButtonType.一键满级, weaponUpgradeLable, null);
			}
		} else {// 隐藏
			UILocalData.SetButtonAdvanceTxt(oneKeyUpgradeLable , 0 , "" , false );
			weaponUpgradeButton.SetActive(false);
		}
	}
	/// <summary>
	/// Mirrors ShowWeaponUpgradeButton: below level 5 it buys five levels, otherwise it buys the
	/// next weapon id, which is the evolved form; a maxed weapon does nothing.
	/// </summary>
	public void OnClickUpradeWeaponInGame() {
		int _weaponId = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
		if (_weaponId == 0) return;
		DataWeaponVO _dataWeapon = DataCenter.GetDataWeapon(_weaponId);
		if (_dataWeapon.classLevel >= 2 && DataItemCenter.GetItemLevel(_weaponId) >= 5) return;
		PortMgr.portGame.PauseManager_SetPause ( true );
		PauseButtonDisable();
		if (DataItemCenter.GetItemLevel(_weaponId) < 5) {
			SDKBuy.instance.ItemBuy(_weaponId , 5 , DataCenter.GetPropBuyLevel(18).price , UpgradeType.ONE_KEY_UPGRADE , new SDKBuyHandle( OnUpgradeBuyKey ) , PayPos.试用武器 );
		} else if( _dataWeapon.classLevel < 2 ) {
			SDKBuy.instance.ItemBuy( _weaponId + 1 , 1 , ((DataEquipLevelVO)DataCenter.GetDataWeaponLevel(((DataEquipVO)DataCenter.GetDataWeapon(_weaponId + 1 )).level1Id)).price , new SDKBuyHandle( OnEvoBuyKey ) , PayPos.试用武器 );
		}
	}
	
	/// <summary>
	/// On success it sets level 5 and refreshes the avatar's weapon and icon; buttons and play
	/// resume either way.
	/// </summary>
	public void OnUpgradeBuyKey(bool _isSucceed) {
		int _weaponId = GameDataManager.getVali(G_DataType.Game_SelectWeapon);
		if (_isSucceed) {
			DataItemCenter.SetItemLevel( _weaponId , 5 );
			GameDataManager.setVal( G_DataType.Game_SelectWeapon , _weaponId );
			PortMgr.portGame.PlayerAvatar_UpgradeWeapon();
			instance.UpdateWeaponIcon();
		}
		PauseButtonEnable();
		PortMgr.portGame.PauseManager_SetPause ( false );
	}
	
	/// <summary>
	/// The evolved id is the current selection plus one, so the selection must not change between
	/// the purchase and this callback.
	/// </summary>
	public void OnEvoBuyKey( bool _isSucceed ) {
		int _weaponId = GameDataManager.getVali( G_DataType.Game_SelectWeapon ) + 1;
		if (_isSucceed) {
			DataItemCenter.SetItemCount( _weaponId , 1 );
			GameDataManager.setVal( G_DataType.Game_SelectWeapon , _weaponId );
			PortMgr.portGame.PlayerAvatar_UpgradeWeapon();
			instance.UpdateWeaponIcon();
		}
		PauseButtonEnable();
		PortMgr.portGame.PauseManager_SetPause ( false );
	}

	/// <summary>
	/// Chosen by ShowScoreThing or SetCollect per level.
	/// </summary>
	private void SetKillNpcShowReward(ItemRepeatType _type) {
		ItemRepeatType = _type;
	}
	/// <summary>
	/// Fades in the reward title, shows the reward sprite (index is the type minus one, unclamped)
	/// and asks the game to spawn the reward. RewardFly is then invoked after the same delay as the
	/// title fade.
	/// </summary>
	private void ShowKillNpcReward() {
		if (ItemRepeatType == ItemRepeatType.NONE)
			return;
		((TweenAlpha)(killTitleSprite.GetComponent(typeof(TweenAlpha)))).delay = spriteFlyDelayTime;
		killTitleSprite.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		killTitleSprite.gameObject.GetComponent<TweenAlpha>().PlayForward();
		killItemSprite.spriteName = repeatSprintList[(int)ItemRepeatType - 1];
		killItemSprite.MakePixelPerfect();
		killItemSprite.gameObject.SetActive(true);
		PortMgr.portGame.KillReward (ItemRepeatType, vecY);
		Invoke ("RewardFly", spriteFlyDelayTime);
	}
	/// <summary>
	/// Invoked by name: hides the HUD reward sprite and hands the visual off to the game.
	/// </summary>
	public void RewardFly() {
		killItemSprite.gameObject.SetActive (false);
		PortMgr.portGame.ShowKillNpcRewardSprite ();
	}
}
