/*
 * Implements IPortGame by forwarding each call to a game singleton, such as
 * MainMenuPlayer.instance, LevelMgr.instance, CharHelper.GetAvatar(), GhostManager.Instance or
 * LevelRoad.instance, so callers can reach these systems through PortMgr.portGame without holding
 * references to them. Most methods are one-line pass-throughs that read or set state on those
 * objects, and they expect the target singleton or avatar to exist when called. Only the
 * kill-reward pair keeps state of its own: KillReward stores a reward type, and
 * ShowKillNpcRewardSprite later reads it to grant and display the reward, throttling the fruit
 * sound with lastFruitSoundTime. SetLevelRoad copies parallel configuration arrays into the ghost
 * build data and rebuilds the ghost speed tables.
 */
using UnityEngine;
using System.Collections.Generic;
using Code.Common;
using Code.Game;
using Code.GameData;
using Code.Data;
/// <summary>
/// Bridge from the interface to the menu, level, player, vehicles and ghost racers. Awake registers
/// this object as PortMgr.portGame.
/// </summary>
public class PortGame : MonoBehaviour, IPortGame {
  /// <summary>
  /// If more than one PortGame runs Awake, the last one to run is the one registered.
  /// </summary>
  void Awake() {
    PortMgr.portGame = this;
  }

  public void ShowPlayerDuiZhang(bool bl) {
    MainMenuPlayer.instance.ShowPlayerDuiZhang(bl);
  }
  public void SetPlayAnimPanelIndex(int index) {
    MainMenuPlayer.instance.SetPlayAnimPanelIndex(index);
  }
  public void DestroyWeapon() {
    MainMenuPlayer.instance.DestroyWeapon(FromType.Nomal);
  }
  public void ResetWeapon(int index) {
    MainMenuPlayer.instance.ResetWeapon(index);
  }
  public void MoveFront() {
    // The forward move runs as a coroutine on this object, so it stops if this object is disabled
    // or destroyed.
    base.StartCoroutine(MainMenuPlayer.instance.MoveFront(0));
    // StartCoroutine runs MoveFront until its first yield before it returns, so the snowboard's
    // backward move starts during that same call.
    MainMenuPlayer.instance.SnowboardMoveBackward();
  }
  public void MoveBack() {
    // Mirrors MoveFront with the directions swapped: the player moves back while the snowboard
    // moves forward, and no coroutine is used here.
    MainMenuPlayer.instance.MoveBack();
    MainMenuPlayer.instance.SnowboardMoveForward();
  }
  public void SetPlayerAction(int avatarId) {
    MainMenuPlayer.instance.SetPlayerAction(avatarId);
  }
  public void SetPlayerAnim(string animName) {
    MainMenuPlayer.instance.SetPlayerAnim(animName);
  }
  public void MainViewSclectPlayer(){
    MainPlayerSelect.instance.SelectPlayer();
  }
  public void BackMenu() {
    MainPlayerSelect.instance.BackMenu();
  }
  public void MenuChangeSnowboard(int id) {
    MainMenuPlayer.instance.ChangeSnowboard(id);
  }
  public void MenuChangePlayer(int id) {
    MainMenuPlayer.instance.ChangePlayer(id);
  }
  public int MenuGetAutoTab() {
    return MainMenuPlayer.instance.GetAutoSelectTab();
  }

  public LevelFlags GetLevelFlags() {
    return LevelMgr.instance.levelFlags;
  }
  public void SetCurrLevel(LevelGameType levelGameTypeVal, int ind) {
    LevelMgr.instance.SetCurrLevel(levelGameTypeVal, ind);
  }

  public void VersusStartEnd() {
    VersusMgr.instance.SetState(VersusState.versus);
    // The avatar must exist here because its result is used without a check, while the ghost call
    // is guarded by hasGhost.
    CharHelper.GetAvatar().VersusStartEndSpeed();
    // Ghosts get the same speed change only when there is a ghost.
    if (GhostManager.Instance.hasGhost) {
      GhostManager.Instance.VersusStartEndSpeed();
    }
  }

  public void LevelSetPause(bool val) {
    LevelMgr.instance.SetPause(val);
  }
  public int LevelGetScore() {
    return LevelMgr.instance.GetLevelScore();
  }
  public int LevelGetGold() {
    // Gold is read straight from the star flags counter, apart from the score that LevelGetScore
    // returns.
    return LevelMgr.instance.starFlags.goldCount;
  }
  public LevelGameType LevelGetLevelGameType() {
    return LevelMgr.instance.GetLevelGameType();
  }
  public LevelCollectVO[] LevelEndScore() {
    return LevelMgr.instance.gameLogic.GetItemProList();
  }
  public void LevelEndBuy(bool isBuy, float val = 0) {
    // val defaults to 0 when the caller passes only isBuy.
    LevelMgr.instance.gameLogic.GameEndBuy(isBuy, val);
  }
  public void LevelEndRevive(bool isBuy) {
    LevelMgr.instance.gameLogic.EndReviveCallback(isBuy);
  }
  public void WeaponBuy(bool isBuy) {
    CharHelper.GetAvatar().BuyWeaponComplete(isBuy);
  }

  // CharHelper
  public bool CharHelperFlags() {
    // The CharHelper flag getters below read GetAvatarFlags() without a null check, so this is the
    // test to use first when there may be no avatar.
    return (CharHelper.GetAvatarFlags() != null);
  }
  public float CharHelper_AvatarFlags_travelledDistance() {
    return CharHelper.GetAvatarFlags().travelledDistance;
  }
  public float CharHelperFlagsTravelledDistancePartial() {
    return CharHelper.GetAvatarFlags().travelledDistancePartial;
  }
  public int CharHelper_GetAvatarFlags_collectedCoins() {
    return CharHelper.GetAvatarFlags().collectedCoins;
  }
  public ActionCode CharHelperStateMachineGetCurrentState() {
    return CharHelper.GetAvatar().avatarStateMachine.GetCurrentState();
  }
  public bool CharHelperAllowVehicle(VehicleType type) {
    return CharHelper.GetAvatar().AllowVehicle(type);
  }
  public void CharHelperUseVehicle(VehicleType type) {
    CharHelper.GetAvatar().UseVehicle(type);
  }
  /// <summary>
  /// This overload also passes an id and an NPC type along with the vehicle type.
  /// </summary>
  public void CharHelperUseVehicle(VehicleType type, int id, NpcType npcType) {
    CharHelper.GetAvatar().UseVehicle(type, id, npcType);
  }
  public bool CharHelperActiveVehicle() {
    // Check this before calling the ActiveVehicle getters below, which read it without checking
    // for null.
    return (CharHelper.GetAvatar().ActiveVehicle != null);
  }
  public VehicleType CharHelperActiveVehicleType() {
    return CharHelper.GetAvatar().ActiveVehicle.vehicleType;
  }
  public float CharHelperActiveVehicleDamageResistance() {
    return CharHelper.GetAvatar().ActiveVehicle.damageResistance;
  }
  public float CharHelperActiveVehicleMaxDamageResistance() {
    return CharHelper.GetAvatar().ActiveVehicle.MaxDamageResistance;
  }
  public bool CharHelperInactiveVehicle() {
    // Check this before calling CharHelperInactiveVehicleType.
    return (CharHelper.GetAvatar().InactiveVehicle != null);
  }
  public VehicleType CharHelperInactiveVehicleType() {
    return CharHelper.GetAvatar().InactiveVehicle.vehicleType;
  }
  public float CharHelperFlagsVehicleDistance() {
    return CharHelper.GetAvatarFlags().vehicleDistance;
  }
  public float CharHelperFlagsVehicleDistancePartial() {
    return CharHelper.GetAvatarFlags().vehicleDistancePartial;
  }
  public float CharHelperFlagsReaperCloseDistance() {
    return CharHelper.GetAvatarFlags().reaperCloseDistance;
  }
  public float CharHelperFlagsReaperCloseDistancePartial() {
    return CharHelper.GetAvatarFlags().reaperCloseDistancePartial;
  }
  public float CharHelperFlagsSprintingDistance() {
    return CharHelper.GetAvatarFlags().sprintingDistance;
  }
  public float CharHelperFlagsSprintingDistancePartial() {
    return CharHelper.GetAvatarFlags().sprintingDistancePartial;
  }
  public float CharHelperFlagsGrindDistance() {
    return CharHelper.GetAvatarFlags().grindDistance;
  }
  public float CharHelperFlagsGrindDistancePartial() {
    return CharHelper.GetAvatarFlags().grindDistancePartial;
  }
  public float CharHelperFlagsTravelledDistanceSinceLastAccident() {
    return CharHelper.GetAvatarFlags().travelledDistanceSinceLastAccident;
  }
  public float CharHelperFlagsTravelledDistanceSinceLastAccidentPartial() {
    return CharHelper.GetAvatarFlags().travelledDistanceSinceLastAccidentPartial;
  }
  public float CharHelperFlagsTravelledDistanceInCurrentLife() {
    return CharHelper.GetAvatarFlags().travelledDistanceInCurrentLife;
  }
  public float CharHelperFlagsAirTime() {
    return CharHelper.GetAvatarFlags().airTime;
  }
  public void CharhelperFlagsRoadRotation() {
    CharHelper.GetAvatarFlags().ResetRoadRotation();
  }
  public void CharhelperSetAttack() {
    CharHelper.GetAvatar().AttackStart();
  }
  public void CharHelperFlagsSpeedupItem() {
    CharHelper.GetAvatarFlags().SetSpeedUpItem();
  }
  public bool CharHelperCanUseShields() {
    return CharHelper.GetAvatar().CanUseShields();
  }
  public bool CharHelperAllowWarp() {
    return CharHelper.GetAvatar().AllowWarp();
  }

  // loader
  public void Loader_Goto_Menu() {
    Loader.GotoMenu();
  }
  public void Loader_Goto_InGame() {
    Loader.GotoGame();
  }

  // PauseManager
  public bool PauseManagerPause() {
    // The pause state is read through a static property, while setting it goes through
    // PauseManager.Instance.
    return PauseManager.Pause;
  }
  public void PauseManager_SetPause(bool pause) {
    PauseManager.Instance.SetPause(pause);
  }


  // PlayerAvatar
  public bool PlayerAvatarSelf() {
    // Every method here that calls CharHelper.GetAvatar() without a check depends on this
    // returning true.
    return (CharHelper.GetAvatar() != null);
  }
  // Player_Attributes
  public float PlayerAvatar_Player_Attributes_FuelSecondProgressReduceRatePreFrame() {
    return CharHelper.GetAvatar().attributes.fuelSecondProgressReduceRatePreFrame;
  }
  // Player_ActiveVehicle
  public bool PlayerAvatar_Player_ActiveVehicle() {
    // Gives the same result as CharHelperActiveVehicle.
    if (CharHelper.GetAvatar().ActiveVehicle != null) {
      return true;
    }
    else {
      return false;
    }
  }
  // Vehicle
  public float Vehicle_Fuel() {
    // Vehicle_Fuel and Vehicle_MaxFuel read ActiveVehicle without a check, so guard them with
    // PlayerAvatar_Player_ActiveVehicle.
    return CharHelper.GetAvatar().ActiveVehicle.fuel;
  }
  public float Vehicle_MaxFuel() {
    return CharHelper.GetAvatar().ActiveVehicle.MaxFuel;
  }

  // trackManager
  public bool TrackManagerTutorialActive() {
    return TrackManager.Instance.TutorialActive;
  }
  public bool TrackManagerInsidePortal() {
    return TrackManager.Instance.InsidePortal;
  }


  // GameLogic
  public void GameLogicResurrect() {
    GameLogic.Instance.Resurrect();
  }
  public void GameLogicEndGameNoResurrect() {
    GameLogic.Instance.EndGameNoResurrect();
  }
  /// <summary>
  /// isSecond defaults to false when only the batch number and isFront are given.
  /// </summary>
  public List<PropsDateVO> LevelPropsDate_GetLevelProps(int bacthNum, bool isFront,bool isSecond=false) {
    return LevelPropsDate.instance.GetLevelProps(bacthNum, isFront,isSecond);
  }

  // MainPlayerSelect
  public void CameraUpgradeEnter() {
    MainPlayerSelect.instance.CameraUpgradeEnter();
  }
  public void CameraUpgradeOut() {
    MainPlayerSelect.instance.CameraUpgradeOut();
  }
  public void PlayerCallPushSetTeach(bool isTeach) {
    CharHelper.GetAvatar().CallPushSetTeach(isTeach);
  }
  public void PlayerCallPushSetPause(bool isPause) {
    CharHelper.GetAvatar().CallPushSetPause(isPause);
  }
  public void PlayerCallPushSetLockGhost(int lockPushId) {
    CharHelper.GetAvatar().CallPushSetLockGhost(lockPushId);
  }
  public void PlayerCallPushSetTeachAllowGhostLock(bool bln) {
    CharHelper.GetAvatar().CallPushSetTeachAllowGhostLock(bln);
  }
  public void PlayerCallPushSetHitPush(int hitPushId) {
    CharHelper.GetAvatar().CallPushSetHitPush(hitPushId);
  }
  public void PlayerCallPushSetAttack(int attackCount, int attackPushId) {
    CharHelper.GetAvatar().CallPushSetAttack(attackCount, attackPushId);
  }
  public void PlayerCallPushTryWeapon(int weaponId) {
    CharHelper.GetAvatar().CallPushTryWeapon(weaponId);
  }


  public void MenuSetRandomPlayerTab(string tabIndName) {
    MainMenuPlayer.instance.SetRandomPlayerTab(tabIndName);
  }

  /// <summary>
  /// Holds the type set by the last KillReward call, which ShowKillNpcRewardSprite reads. Until
  /// KillReward runs, it holds the enum's zero value.
  /// </summary>
  private ItemRepeatType rewardType;
  private float vecY;
  // When the fruit collect sound last played; it plays at most once a tenth of a second.
  private float lastFruitSoundTime = 0f;

  public void SelectPlayer(bool _chooseEquipOrNot) {
    AutoSelectEquipUtil.instance.SelectPlayer(_chooseEquipOrNot);
  }
  public void SelectSnowboard(bool _chooseEquipOrNot) {
    AutoSelectEquipUtil.instance.SelectSnowboard(_chooseEquipOrNot);
  }
  public void SelectWeapon(bool _chooseEquipOrNot) {
    AutoSelectEquipUtil.instance.SelectWeapon(_chooseEquipOrNot);
  }
  public Vector3 CameraFollowPlayer_Instance_GetUIPoint(float _gap) {
    return CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, _gap);
  }
  public void CameraVersusStartSetSkip() {
    // Unity's bool test on an object is false both when the object is null and when it has been
    // destroyed, so a missing or destroyed movie camera is skipped.
    if (CameraVersusStartMovie.instance) {
      // 经过 视频结束状态 无法 再次强制 视频结束
      CameraVersusStartMovie.instance.SetSkip();
    }
  }
  public bool CheckAttackButtonIsOpen() {
    // The attack button stays closed until the level time reaches attackGameStartTime.
    if (LevelMgr.instance.GetLevelTime() < CharHelper.GetAvatar().attributes.attackGameStartTime) {
      return false;
    }
    else {
      return true;
    }
  }

  public void PlayerAvatar_UpgradeWeapon() {
    CharHelper.GetAvatar().UpgradeWeapon();
  }
  public void Change_SnowBoard_Model(int _snowboardId) {
    MainMenuPlayer.instance.ChangeSlideBoard(_snowboardId);
  }


    /// <summary>
  /// Camera调用游戏场景中，与npc碰撞奖励显示
  /// </summary>
  /// <param name="_rewardType"></param>
  /// <param name="_vecY"></param>
  public void KillReward(ItemRepeatType _rewardType, float _vecY) {
    // Only records the reward. Nothing is granted or shown until ShowKillNpcRewardSprite runs, and
    // a second KillReward call before then overwrites the first.
    vecY = _vecY;
    rewardType = _rewardType;
  }
  public void ShowKillNpcRewardSprite() {
    // The avatar is fetched once for the Energy case, while the other cases call
    // CharHelper.GetAvatar() again for the tip position.
    PlayerAvatar player = CharHelper.GetAvatar();
    // Used both as the energy added and as the amount shown in the tip, even when the clamp adds
    // less.
    int energyBonus = 20;
    var fruitSoundInterval = 0.1f;


    Vector3 tipPos;
    // Each fruit case adds one to its own counter, adds a fruit to the combo, plays the throttled
    // sound and shows a tip of 1 at the UI point 1.6 above the avatar. Types with no case here do
    // nothing.
    switch (rewardType) {
      case ItemRepeatType.Banana:
        //检测音符和动画效果
        LevelMgr.instance.starFlags.bananaCount += 1;
        LevelMgr.instance.comboFlags.AddFruit();
        // Example: if the sound last played at 5.00 and the time is now 5.05, then 5.10 < 5.05 is
        // false and no sound plays. At 5.12 it plays and lastFruitSoundTime becomes 5.12. The
        // counters still rise either way, and the timer is shared by all three fruits.
        if ((lastFruitSoundTime + fruitSoundInterval) < Time.time) {
          lastFruitSoundTime = Time.time;
          SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.collectfruit);//爆炸-碰撞音
        }
        tipPos = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, 1.6f);
        PortMgr.portUI.GameViewRepeatTip(ItemRepeatType.Banana, 1, tipPos);
        break;
      case ItemRepeatType.Energy:
        //检测能量加成显示效果
        player.flags.energy = Mathf.Min(player.flags.energy + energyBonus, player.attributes.energyMax);
        SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.EnergyCollect);
        tipPos = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, 1.6f);
        PortMgr.portUI.GameViewRepeatTip(ItemRepeatType.Energy, energyBonus, tipPos);
        break;
      case ItemRepeatType.Snowman:
        // Snowman grants nothing, plays no sound and shows no tip.
        break;
      case ItemRepeatType.Pineapple:
        //检测音符和动画效果
        LevelMgr.instance.starFlags.pineappleCount += 1;
        LevelMgr.instance.comboFlags.AddFruit();
        if ((lastFruitSoundTime + fruitSoundInterval) < Time.time) {
          lastFruitSoundTime = Time.time;
          SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.collectfruit);//爆炸-碰撞音
        }
        tipPos = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, 1.6f);
        PortMgr.portUI.GameViewRepeatTip(ItemRepeatType.Pineapple, 1, tipPos);
        break;
      case ItemRepeatType.StrawBerry:
        //检测音符和动画效果
        LevelMgr.instance.starFlags.strawberryCount += 1;
        LevelMgr.instance.comboFlags.AddFruit();
        if ((lastFruitSoundTime + fruitSoundInterval) < Time.time) {
          lastFruitSoundTime = Time.time;
          SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.collectfruit);//爆炸-碰撞音
        }
        tipPos = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, 1.6f);
        PortMgr.portUI.GameViewRepeatTip(ItemRepeatType.StrawBerry, 1, tipPos);
        break;
      case ItemRepeatType.KillTwoSec:
        // Calls back through PortMgr with isBuy true and a value of 2.
        PortMgr.portGame.LevelEndBuy(true,2);
        SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.EnergyCollect);
        tipPos = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, 1.6f);
        // The tip amount is 1, while the value passed to LevelEndBuy above is 2.
        PortMgr.portUI.GameViewRepeatTip(ItemRepeatType.KillTwoSec, 1, tipPos);
        break;
    }
  }

  //RoadDesigner
  //speedList[index1][index2,index3]
  //					index1：长度和ghost配置数组一样长,对应配置数组index1
  //					index2：代表道路长度,0对应距离，1对应速度*10
  //					index3：为1时，表示距离千米数；否则表示速度倍数
  //ghost
  public void SetLevelRoad(int[] _roleId, int[] _snowboardId, int[] _weaponId, float[][,] _speedList, int[] _speedMax, int[] _acceleration, int[] _maxLife, int[] _attackValue, int[] _attackWidth, int[] _attackLength) {
    // The arrays are parallel, indexed per ghost. Every array, and ghostBuildData, needs at least
    // as many entries as _roleId, or the loop throws IndexOutOfRangeException.
    LevelRoad _road = LevelRoad.instance;
    // The ghost count comes from _roleId alone. The number of speed tables comes separately from
    // _speedList.Length.
    int _ghostCount = _roleId.Length;
    for (int i = 0; i < _ghostCount; i++) {
      // The one role id is used for both avatar slots.
      _road.ghostBuildData[i].avatarId1 = _roleId[i];
      _road.ghostBuildData[i].avatarId2 = _roleId[i];
      _road.ghostBuildData[i].snowboardId = _snowboardId[i];
      _road.ghostBuildData[i].weaponId = _weaponId[i];
      // Only the first engine entry gets the new speed and acceleration. Any other engines keep
      // their earlier values.
      _road.ghostBuildData[i].attributes.engineList[0].speedMax = _speedMax[i];
      _road.ghostBuildData[i].attributes.engineList[0].speedAcc = _acceleration[i];
      _road.ghostBuildData[i].attributes.lifeMax = _maxLife[i];
      _road.ghostBuildData[i].attributes.attackForce = _attackValue[i];
      _road.ghostBuildData[i].attributes.attackWidth = _attackWidth[i];
      // The length value is written into attackHeight.
      _road.ghostBuildData[i].attributes.attackHeight = _attackLength[i];
    }
    // The speed table is replaced as a whole, so all earlier ghost speed entries are dropped.
    _road.ghostSpeed = new RoadGhostSpeedItem[_speedList.Length];
    // This reads back the array assigned on the line above, so filling _ghostSpeedItem fills
    // _road.ghostSpeed.
    RoadGhostSpeedItem[] _ghostSpeedItem = LevelRoad.instance.ghostSpeed;
    for (int ind1 = 0; ind1 < _ghostSpeedItem.Length; ind1++) {
      _ghostSpeedItem[ind1] = new RoadGhostSpeedItem();
      // Length of a 2D array is rows times columns. With two columns this gives the row count, so
      // a 5x2 array has Length 10 and gives 5 points.
      _ghostSpeedItem[ind1].ghostSpeedItem = new RoadGhostSpeedVO[_speedList[ind1].Length / 2];
      // Example: a 3x2 table {{0,10},{1.5,12},{3,8}} gives three entries: distance 0 with speedMul
      // 10, distance 1.5 with 12, and distance 3 with 8.
      for (int ind2 = 0; ind2 < _ghostSpeedItem[ind1].ghostSpeedItem.Length; ind2++) {
        _ghostSpeedItem[ind1].ghostSpeedItem[ind2] = new RoadGhostSpeedVO();
        // Column 0 holds the distance and column 1 holds the speed multiplier.
        _ghostSpeedItem[ind1].ghostSpeedItem[ind2].distance = _speedList[ind1][ind2, 0];
        _ghostSpeedItem[ind1].ghostSpeedItem[ind2].speedMul = _speedList[ind1][ind2, 1];
      }
      // Each ghost is linked to its speed table by the index as a string. This assumes
      // ghostBuildData has at least as many entries as _speedList.
      _road.ghostBuildData[ind1].speedItemStr = "" + ind1;
    }
  }
}
