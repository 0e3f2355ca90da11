/*
 * Runs the per-frame rules of a level. Init pulls shared state from LevelMgr and the player
 * avatar. Update then advances the game clock, checks end conditions by level type, scores stars,
 * and pushes speed, round, time, progress, life and collection data to PortMgr.portUI. Ending and
 * scoring share isEnd, isClose and levelFlags, and UpdateEnd runs before UpdateStar each frame, so
 * end-only star goals score on the frame the level ends. When a limit runs out or a fall lasts too
 * long, the game pauses for a buy or revive view. GameEndBuy and EndReviveCallback resume play,
 * and a refusal sets isClose so the next frame ends the level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏逻辑代码
/// </summary>
public class LevelGameLogic
{
	/// <summary>
	/// Level data taken from LevelMgr.currLevelVO in Init; its starType, StarValue() and levelType
	/// drive both scoring and ending.
	/// </summary>
	public DataLevelVO levelVO;

	//引用
	private LevelMgr levelMgr;

	/// <summary>
	/// Collected gold and fruit counts that star goals are compared against.
	/// </summary>
	private LevelStarFlags starFlags;

	/// <summary>
	/// Per-run flags shared with LevelMgr: the game clock, the road-end flag, the star count and
	/// per-star completion.
	/// </summary>
	public LevelFlags levelFlags;

	private PlayerAvatar playerAvatar;

	/// <summary>
	/// Progress rows for the UI, built on the first UpdateRoadLen call: index 0 is the player and
	/// index i is ghost i-1.
	/// </summary>
	private AvatarLevelViewVO[] avatarRoadViewArr;

	//flags
	private bool isEnd = false;

	/// <summary>
	/// Set the first time an energy end check runs; from then on UpdateView also sends the energy
	/// bar.
	/// </summary>
	private bool isEnergyView = false;

	/// <summary>
	/// Set when the player declines to buy or revive; it blocks further buy and revive offers and
	/// lets a dead player end the level.
	/// </summary>
	private bool isClose = false;

	//ItemPro
	private List<LevelCollectVO> itemProList = new List<LevelCollectVO>();

	//LifeList
	private List<AvatarLifeViewVO> lifeList = new List<AvatarLifeViewVO>();

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Must run before Update, because the other methods read these references without null
		// checks.
		levelMgr = LevelMgr.instance;
		starFlags = levelMgr.starFlags;
		levelVO = levelMgr.currLevelVO;
		levelFlags = levelMgr.levelFlags;
		playerAvatar = CharHelper.GetAvatar();

		// Scoring and view run once here so itemProList and avatarRoadViewArr are filled before
		// the first frame; isEnd is still false, so end-only star goals cannot score yet.
		UpdateStar();
		UpdateView();
	}

	/// <summary>
	/// Update
	/// </summary>
	public void Update()
	{
		// A debug key of the editor only: space drains the player's life, but not while paused.
		if (Application.isEditor && !PauseManager.Pause && Input.GetKeyDown(KeyCode.Space)) {
			playerAvatar.flags.AddLife(-11111, LifeAddType.Remove_Item);
		}
		// Everything below freezes while paused, including the clock, so time spent in buy or
		// revive views does not count.
		if (isEnd || PauseManager.Pause) return;

		// The level clock runs only for a live player and can be held by gameTimeStop, while
		// DynamicData.RunTime below keeps counting.
		if(levelFlags.gameTimeStop == false && playerAvatar.Alive == true)	levelFlags.gameTimeCurr += Time.deltaTime;
		DynamicData.RunDistance = CharHelper.GetAvatarFlags().travelledDistance;
		DynamicData.RunTime += Time.deltaTime;

		UpdateEnd();
		UpdateStar();
		UpdateView();
		UpdateLife();

		// Update returns at the top once isEnd is true, so GameEnd is reached on the frame isEnd
		// was set.
		CheckLevelMgrEnd();
	}

	private void CheckLevelMgrEnd()
	{
		if (isEnd) levelMgr.GameEnd();
	}

	/// <summary>
	/// star更新
	/// </summary>
	private void UpdateStar()
	{
		// A dead player earns no stars, so neither pickups nor goals reached while dead count.
		if (playerAvatar.Alive == false) return;

		LevelStarType starType = levelVO.starType;
		int[] starValues = levelVO.StarValue();
		int starValue;
		// Each StarValue() entry is the threshold for star i, all of the same starType; for Gold
		// with {10,20,30} and goldCount 25, stars 0 and 1 complete.
		for (int i = 0; i < starValues.Length; i++)
		{
			starValue = starValues[i];
			switch (starType)
			{
				case LevelStarType.Gold:
					CheckStar(i, starFlags.goldCount >= starValue );
					// BigCover keeps the largest threshold as the shown total, so the example
					// above shows 25/30.
					AddItemPro(starType,starFlags.goldCount,starValue,StarCoverType.BigCover);
					break;
				case LevelStarType.Star:
					break;
				case LevelStarType.Time:
					// Time goals count only at the end: with threshold 60 and 61.5 seconds at the
					// end the star is won; SmallCover keeps the smallest threshold as the total.
					CheckStar(i, isEnd && levelFlags.gameTimeCurr >= starValue);
					AddItemPro(starType, Mathf.FloorToInt(levelFlags.gameTimeCurr), starValue, StarCoverType.SmallCover);
					break;
				case LevelStarType.TimeLess:
					// TimeLess rewards finishing under the threshold, again only once the level
					// has ended.
					CheckStar(i, isEnd && levelFlags.gameTimeCurr < starValue);
					AddItemPro(starType, Mathf.FloorToInt(levelFlags.gameTimeCurr), starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.FruitBanana:
					CheckStar(i, starFlags.bananaCount >= starValue);
					AddItemPro(starType, starFlags.bananaCount, starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.FruitPineapple:
					CheckStar(i, starFlags.pineappleCount >= starValue);
					AddItemPro(starType, starFlags.pineappleCount, starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.FruitStrawberry:
					CheckStar(i, starFlags.strawberryCount >= starValue);
					AddItemPro(starType, starFlags.strawberryCount, starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.FruitPingMin:
					CheckStar(i, starFlags.pingMinCount >= starValue);
					AddItemPro(starType, starFlags.pingMinCount, starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.Ranking:
					int rank = CharHelper.GetAvatarFlags().rankingCurr;
					// Rank 0 never wins; rank 2 against threshold 3 wins the star at the end.
					CheckStar(i, isEnd && rank > 0 && rank <= starValue);
					AddItemPro(starType, rank, starValue, StarCoverType.BigCover);
					break;
				case LevelStarType.Distance:
					CheckStar(i, CharHelper.GetAvatarFlags().travelledDistance >= starValue);
					AddItemPro(starType, Mathf.FloorToInt( CharHelper.GetAvatarFlags().travelledDistance), starValue, StarCoverType.BigCover);
					break;
            case LevelStarType.PhonePower:
                // PhonePower is shown in the collect bar but never completes a star here.
                AddItemPro(starType, CharHelper.GetAvatarFlags().phoneCost, starValue,StarCoverType.BigCover);
                    break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// View更新
	/// </summary>
	private void UpdateView()
	{
		PortMgr.portUI.GameViewSetSpeed(playerAvatar.physics.GetEngineSpeed(), playerAvatar.attributes.viewSpeedMax, playerAvatar.attributes.viewSpeedScale);
		// Rounds are shown counting from 1.
		PortMgr.portUI.GameViewSetRound(playerAvatar.flags.levelRoundCount + 1, levelVO.levelRoundTotal);
		PortMgr.portUI.GameViewSetTime(levelFlags.gameTimeCurr);
		
		UpdateRoadLen();
		PortMgr.portUI.GameViewSetAvatarData(avatarRoadViewArr);

		UpdateLifeList();
		PortMgr.portUI.GameViewSetAvatarLife(lifeList.ToArray());
        PortMgr.portUI.GameViewSetCollect(itemProList.ToArray());

		if (isEnergyView) {
			PortMgr.portUI.GameViewSetEnergy(playerAvatar.flags.energy, playerAvatar.attributes.energyMax);
		}
	}
	private void UpdateRoadLen()
	{
		GhostManager ghostMgr = GhostManager.Instance;
		// Row count is fixed on the first call from the ghost count at that moment, and the array
		// is not rebuilt afterwards.
		if (avatarRoadViewArr == null)
		{
			if (ghostMgr.hasGhost) {
				avatarRoadViewArr = new AvatarLevelViewVO[ghostMgr.GetGhostCount() + 1];
			}else{
				avatarRoadViewArr = new AvatarLevelViewVO[1];
			}
			// Role data is cast to DataEquipVO to read its id; a role of another type throws here.
			avatarRoadViewArr[0] = new AvatarLevelViewVO(((DataEquipVO)playerAvatar.dataRoleVO).id);
			for (int i = 1; i < avatarRoadViewArr.Length; i++) {
				avatarRoadViewArr[i] = new AvatarLevelViewVO(((DataEquipVO)ghostMgr.GetAvatar(i-1).dataRoleVO).id);
			}
		}

		UpdateAvatarRoadView(0, playerAvatar);
		if (ghostMgr.hasGhost) {
			for (int i = 1; i < avatarRoadViewArr.Length; i++){
				UpdateAvatarRoadView(i, ghostMgr.GetAvatar(i-1));
			}
		}
	}
	private void UpdateAvatarRoadView(int i, Avatar avatar)
	{
		AvatarLevelViewVO avView = avatarRoadViewArr[i];
		// Fraction of the road covered: 450 travelled on a 1000 road gives 0.45, and overshoot
		// clamps to 1.
		avView.roadScale = Mathf.Clamp(avatar.flags.travelledDistance / LevelRoad.instance.roadFlags.roadLength,0f,1f);
		avView.rank = avatar.flags.rankingCurr;
		avView.life = avatar.flags.life;
		avView.lifeMax = avatar.attributes.lifeMax;
	}



	#region End

	private void UpdateEnd()
	{
		// The end rule depends on level type: road end for Jump, Graound, Air and Race, the clock
		// for Time, and energy for Energy and Flight.
		if (playerAvatar.Alive == true)
		{
			switch (levelVO.levelType)
			{
				case LevelType.Time:
					CheckEndTime();
					break;

				case LevelType.Jump:
				case LevelType.Graound:
				case LevelType.Air:
					CheckEndSpeed();
					break;
				case LevelType.Energy:
					CheckEndEnergy();
					break;
				case LevelType.Flight:
					CheckEndEnergy();
					break;
				case LevelType.Race:
					CheckEndSpeed();
					break;

				default:
					break;
			}
		}else{
			// A dead player ends the level only after declining revive; until then UpdateLife may
			// offer a revive.
			if (isClose) {
				isEnd = true;
			}
		}

		if (isEnd) {
			if (GhostManager.Instance.hasGhost) { 
				GhostManager.Instance.SetGameEnd();
			}
		}
	}
	private void CheckEndTime()
	{
		// Reaching the road end finishes a Time level before the limit, with no buy offer.
		isEnd = levelFlags.isLevelRoadEnd;
		if(isEnd)
		{
			if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndItemJust))
			{
				SoundManager.Instance.StopFx(SndIdInGame.SndItemJust);
			}
		}
		else
		{
			LevelType type = levelVO.levelType;
			// The first star value doubles as the time limit.
			isEnd = levelFlags.gameTimeCurr >= levelVO.StarValue()[0];
			if (isEnd)
			{
				if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndItemJust))
				{
					SoundManager.Instance.StopFx(SndIdInGame.SndItemJust);
				}
				if (CheckEndBuy())
				{
					// Buying keeps the level running: isEnd is cleared and the game stays paused
					// until GameEndBuy.
					isEnd = false;
					GameEndBuyView(type);
				}
			}
			else
			{
				// Warning sound for the last 10 seconds: with limit 60 it starts at 50.
				if (levelFlags.gameTimeCurr >= levelVO.StarValue()[0] - 10) {
					if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndItemJust) == false) {
						SoundManager.Instance.PlayFx(SndIdInGame.SndItemJust);
					}
				}
			}
		}
	}

	private void CheckEndSpeed()
	{
		isEnd = levelFlags.isLevelRoadEnd;
	}
	private void CheckEndEnergy()
	{
		isEnergyView = true;
		LevelType type = levelVO.levelType;
		isEnd = playerAvatar.flags.energy <= 0;
		// With three stars won, empty energy ends the level with no buy offer, and the warning
		// sound is stopped.
		if (levelFlags.starCount >= 3) {
			if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndJetpackOne)) {
				SoundManager.Instance.StopFx(SndIdInGame.SndJetpackOne);
			}
			return; //三星时不计算
		}
		if (isEnd)
		{
			if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndJetpackOne))
			{
				SoundManager.Instance.StopFx(SndIdInGame.SndJetpackOne);
			}
			if (CheckEndBuy())
			{
				isEnd = false;
				GameEndBuyView(type);
			}
		}
		else
		{
			// The warning plays while energy is below five times energyLoseSpeed, for example
			// below 10 at a loss rate of 2.
			if (playerAvatar.flags.energy < playerAvatar.attributes.energyLoseSpeed*5) {
				if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndJetpackOne) == false) {
					SoundManager.Instance.PlayFx(SndIdInGame.SndJetpackOne);
				}
			}else{
				if (SoundManager.Instance.IsPlayingFx(SndIdInGame.SndJetpackOne))
				{
					SoundManager.Instance.StopFx(SndIdInGame.SndJetpackOne);
				}
			}

		}
	}

	private bool CheckEndBuy()
	{
		// A purchase is offered only before any refusal and while fewer than three stars are won.
		return !isClose && levelFlags.starCount < 3;
    }


	/// <summary>
	/// 提示购买窗口
	/// </summary>
	private void GameEndBuyView(LevelType endType)
	{
		
		//player pause
		PauseManager.Instance.SetPause(true);
		//show buy view
		PortMgr.portUI.GameViewGameEndBuyView(endType);
	}

	/// <summary>
	/// 购买ACB
	/// </summary>
	public void GameEndBuy(bool bln,float val)
	{
		// Called by the buy view. Energy adds val capped at energyMax; Time rewinds the clock by
		// val, floored at 0, so 62 minus 30 leaves 32 seconds used; Flight refills energy and
		// ignores val. Declining marks the level closed, so the next UpdateEnd ends it.
		if (bln)
		{
			switch (levelVO.levelType)
			{
				case LevelType.Energy:
					playerAvatar.flags.energy = Mathf.Min(playerAvatar.attributes.energyMax,playerAvatar.flags.energy + val);
					break;
				case LevelType.Time:
					levelFlags.gameTimeCurr = Mathf.Max(0f,  levelFlags.gameTimeCurr - val);
					break;
                case LevelType.Flight:
					playerAvatar.flags.energy = playerAvatar.attributes.energyMax;
                    break;
				default:
					break;
			}
		}else{
			isClose = true;
		}

		// Unpauses in both cases so Update resumes and applies the outcome.
		PauseManager.Instance.SetPause(false);
	}

	#endregion

	#region Life

	private void UpdateLife()
	{
		if (isEnd || PauseManager.Pause) return;
		if (isClose) return;
		if (playerAvatar.Alive) return;
		// A revive is offered only in the InGame_Player_Hurt_BackwardFalling state, once its
		// action time exceeds avatarDeadTime.
		if (playerAvatar.avatarStateMachine.GetCurrentState() != ActionCode.InGame_Player_Hurt_BackwardFalling)return;

		// The pause stops Update from reaching this again, so the view opens once until
		// EndReviveCallback unpauses.
		if(playerAvatar.avatarStateMachine.GetCurrentActionTime() > playerAvatar.attributes.avatarDeadTime)
		{
			//吃道具重生 和 复活卷复活
			PauseManager.Instance.SetPause(true);
			PortMgr.portUI.OpenView("ReviveView", "None");
		}
	}

	/// <summary>
	/// Result of the revive view: true revives the player; false closes the level and clears every
	/// won star, so the run ends with zero stars.
	/// </summary>
	public void EndReviveCallback(bool bln)
	{
		PauseManager.Instance.SetPause(false);
		if (bln)
		{
			playerAvatar.flags.Revive();
		}else{
			isClose = true;

			//set lost start
			levelFlags.starCount = 0;
			for (int i = 0; i < levelFlags.starComplete.Length; i++)
			{
				levelFlags.starComplete[i] = false;
			}
		}
	}

	public LevelCollectVO[] GetItemProList()
	{
		return itemProList.ToArray();
	}
	#endregion

	#region LifeLogic

	/// <summary>
	/// 加载 商品星级显示
	/// </summary>
	private void AddItemPro(LevelStarType starType, int currVal, int starVal, StarCoverType starCoverType)
	{
		// One entry per starType: repeated calls for a type update curr and widen total, largest
		// for BigCover and smallest for SmallCover; a type's first call adds it with its threshold
		// as total.
		for (int i = 0; i < itemProList.Count; i++)
		{
			LevelCollectVO collectVO = itemProList[i];
			if (collectVO.type == starType )
			{
				collectVO.curr = currVal;
				if (starCoverType == StarCoverType.BigCover)
				{
					if (starVal > collectVO.total)
					{
						collectVO.total = starVal;
					}
				}
				else if (starCoverType == StarCoverType.SmallCover)
				{
					if (starVal < collectVO.total)
					{
						collectVO.total = starVal;
					}
				}

				return;
			}
		}

		LevelCollectVO item = new LevelCollectVO ();
		item.type = starType;
		item.curr = currVal;
		item.total = starVal;
		itemProList.Add (item);
	}
	enum StarCoverType { 
		BigCover,
		SmallCover
	}


	private void CheckStar(int ind, bool isComplete)
	{
		// Stars only turn on here, each counted once; in this file only EndReviveCallback clears
		// them.
		if (isComplete && !levelFlags.starComplete[ind])
		{
			levelFlags.starComplete[ind] = true;
			levelFlags.starCount++;
		}
	}
	#endregion

	#region AvatarLife
	private AvatarLifeViewVO GetLifeListItem(int ind)
	{
		// Grows the list by one when ind equals its count; callers ask for indexes in order from
		// 0, so no gap occurs.
		if (lifeList.Count == ind)
		{
			lifeList.Add(new AvatarLifeViewVO());
		}

		return lifeList[ind];
	}

	private void UpdateLifeList()
	{
		Vector3 camVect = CameraFollowPlayer.Instance.GetCameraTrans().position;
		int ghostCount = GhostManager.Instance.GetGhostCount();

		//avatarLife
		AvatarLifeViewVO itemVO;
		int lifeInd = 0;
		// Index 0 is the player with its marker hidden, then one item per ghost, then one per
		// active pleb.
		for (int i = 0; i <= ghostCount; i++)
		{
			itemVO = GetLifeListItem(lifeInd);
			lifeInd++;
			if (i == 0)
			{
				itemVO.lifeShow = false;
				itemVO.lifeCurr = playerAvatar.flags.life;
				itemVO.lifeMax = playerAvatar.attributes.lifeMax;
			}
			else 
			{
				GhostAvatar gAvatar = GhostManager.Instance.GetAvatar(i - 1);
				SetLifeItem(itemVO, gAvatar, camVect);
			}
		}

		List<PlebsAvatar> plebsAvatarList = PlebsManager.instance.GetActiveList();
		for (int i = 0; i < plebsAvatarList.Count; i++)
		{
			itemVO = GetLifeListItem(lifeInd);
			lifeInd++;

			SetLifeItem(itemVO, plebsAvatarList[i], camVect);
		}

		// Items are reused across frames, and leftovers from a frame with more avatars are hidden
		// rather than removed.
		for (int i = lifeInd; i < lifeList.Count; i++)
		{
			lifeList[i].lifeShow = false;
		}
	}

	private void SetLifeItem(AvatarLifeViewVO itemVO,NPCAvatarBase ghostAvatar,Vector3 cameraVec)
	{
		// The marker shows when the other avatar is inside the player's attack rectangle and the
		// player is not jumping.
		if (playerAvatar.avatarStateMachine.GetCurrentState() != ActionCode.InGame_Player_Jump &&  playerAvatar.CheckAttackRect(playerAvatar, ghostAvatar,false)) {
			itemVO.lifeShow = true;
		}else{
			itemVO.lifeShow = false;
		}
		if (ghostAvatar.flags.travelledDistance > playerAvatar.flags.travelledDistance && ghostAvatar.flags.travelledDistance < playerAvatar.flags.travelledDistance) {
			itemVO.hurtShow = true;
		}else{
			itemVO.hurtShow = false;
		}
		itemVO.pos = CameraFollowPlayer.Instance.GetUIPoint(ghostAvatar.trans, 1.6f);
		itemVO.distance = Vector3.Distance(cameraVec, ghostAvatar.trans.position);
		itemVO.lifeCurr = ghostAvatar.flags.life;
		itemVO.lifeMax = ghostAvatar.attributes.lifeMax;
	}
	#endregion
}
