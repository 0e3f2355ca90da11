/*
 * Holds three static slots through which the UI, game and sound code call one another without
 * direct references. Each slot holds whichever implementation was assigned last and stays null
 * until then. IPortUI gathers view actions such as opening and closing views and updating the
 * in-race display. IPortGame gathers menu, level and player actions, and IPortSound gathers volume
 * and playback. Callers such as GameLogic reach these only through PortMgr, so every call assumes
 * the matching port is already set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面、游戏、声音三个模块之间的接口，由各自的Port在Awake时登记
/// </summary>
public static class PortMgr
{
    /// <summary>
    /// GameLogic.Start calls PortMgr.portUI.OpenView directly, so it throws if this slot is still
    /// null when a race scene starts.
    /// </summary>
    public static IPortUI portUI;
    public static IPortGame portGame;
    public static IPortSound portSound;
}

public interface IPortUI
{
    void CloseView(string nameStr);
    void GameViewGameEnd();
    void VersusStartViewTimeStart();
    void CameraVersusStartView_ShowAvatarPanel(int _index, string _name);
    /// <summary>
    /// GameLogic opens CameraVersusStartView with "GameView" as fromView.
    /// </summary>
    void OpenView(string nameStr, string fromView);
    void GameViewSetSpeed(float currVal, float toatlVal, float scaleVal);
    void GameViewSetRound(int currVal,int totalVal);
    void GameViewSetTime(float currVal);
    void GameViewSetCollect(LevelCollectVO[] collectList);
    void GameViewSetEnergy(float val, float totalVal);
    void GameViewSetAvatarData(AvatarLevelViewVO[] avatarData);
    void GameViewSetAvatarLife(AvatarLifeViewVO[] lifeViewList);
    void GameViewSetRoadDirection(RoadDirectionType roadDirection);
    void GameViewSetAttackTarget(bool isShow, Vector3 val);
    void GameViewAddScore(ScoreTipType type, int id, int score);
    void GameViewGameEndBuyView(LevelType endType);
    void GameViewBuyWeapon(int weaponId);
    void GameViewRemoveLife(int avatarLifeListInd, int lifeVal, bool isBig);
    void GameViewPlayerAddLife(int lifeVal);
    void GameViewRepeatTip(ItemRepeatType repeatType, int count, Vector3 vec);
    void GameViewGhostReset(int ghostIconInd, string ghostName);
    void GameViewKillGhost(int ghostIconInd, int killCount, string ghostName);
    void GameViewKillPlebs(int killCount);
    void GameViewShowLastRound();
    void ShowAlertTip(string s);
    void StartPush(int levelId);
}

public interface IPortGame
{
    // 主菜单的3D角色
    void ShowPlayerDuiZhang(bool bl);
    void SetPlayAnimPanelIndex(int index);
    void DestroyWeapon();
    void ResetWeapon(int index);
    void MoveFront();
    void MoveBack();
    void SetPlayerAction(int avatarId);
    void SetPlayerAnim(string animName);
    void MainViewSclectPlayer();
    void BackMenu();
    void MenuChangeSnowboard(int id);
    void MenuChangePlayer(int id);
    int MenuGetAutoTab();
    void SelectPlayer(bool isRandom);
    void SelectSnowboard(bool isRandom);
    void SelectWeapon(bool isRandom);

    // 关卡
    LevelFlags GetLevelFlags();
    void SetCurrLevel(LevelGameType levelGameTypeVal, int ind);
    int LevelGetScore();
    int LevelGetGold();
    void SetLevelRoad(int[] _roleId, int[] _snowboardId, int[] _weaponId, float[][,] _speedList, int[] _speedMax, int[] _acceleration, int[] _maxLife, int[] _attackValue, int[] _attackWidth, int[] _attackLength);
    LevelGameType LevelGetLevelGameType();
    LevelCollectVO[] LevelEndScore();
    void LevelEndBuy(bool isBuy, float val = 0);
    /// <summary>
    /// GameLogic.Resurrect passes true and GameLogic.EndGameNoResurrect passes false.
    /// </summary>
    void LevelEndRevive(bool isBuy);
    List<PropsDateVO> LevelPropsDate_GetLevelProps(int bacthNum, bool isFront, bool isSecond = false);
    void VersusStartEnd();
    void CameraVersusStartSetSkip();
    void PauseManager_SetPause(bool pause);

    // 玩家
    void WeaponBuy(bool isBuy);
    void CharhelperSetAttack();
    void CharHelperFlagsSpeedupItem();
    void CharhelperFlagsRoadRotation();
    /// <summary>
    /// PushManager drives the teach, hit-push and try-weapon calls from push rows, parsing each
    /// argument from action1.
    /// </summary>
    void PlayerCallPushSetPause(bool isPause);
    void PlayerCallPushSetTeach(bool isTeach);
    void PlayerCallPushSetHitPush(int hitPushId);
    void PlayerCallPushTryWeapon(int weaponId);
    bool CheckAttackButtonIsOpen();
    void PlayerAvatar_UpgradeWeapon();
    void KillReward(ItemRepeatType _rewardType, float _vecY);
    void ShowKillNpcRewardSprite();
}

public interface IPortSound
{
    float GetFxVolume();
    float GetMusicVolume();
    void SetFxVolume(float val);
    void SetMusicVolume(float val);
    /// <summary>
    /// The sound methods are generic over the id type, so a call with any id type compiles; each
    /// implementation decides which types it handles.
    /// </summary>
    void PlayGui<T>(T sndId);
    void StopGui<T>(T sndId);
    bool IsPlayFx<T>(T sndId);
    void PlayFx<T>(T sndId);
    void StopFx<T>(T sndId);
}
