/*
 * Lets game-side code drive the UI without referencing views directly: Awake registers this object
 * as PortMgr.portUI, and each method forwards to a UI singleton such as GameView, SelectView,
 * VersusStartView or UIManager. Most calls pass their arguments through unchanged; the few with
 * logic pick a push mode for a level start, add a coin bonus or check trial items. Those
 * singletons must exist when a call arrives, except SelectView in SelectViewPanel, which is
 * null-checked.
 */
using UnityEngine;

public class PortUI : MonoBehaviour, IPortUI {
    
    void Awake()
    {
        // Assigns the static port so game code can reach the UI through the IPortUI interface.
        PortMgr.portUI = this;
    }

    public int GetPanelIndex()
    {
        return SelectView.instance.panelIndex;
    }

    public void SetClickable(bool bl)
    {
        // Writes a static flag on SelectView, so this works without a SelectView instance.
        SelectView.isChangeClickable = bl;
    }

    public void OpenView(string nameStr, string fromView)
    {
        UIManager.OpenView(nameStr, fromView);
    }

    public void CloseView(string nameStr)
    {
        UIManager.CloseView(nameStr);
    }
    
    public void GameViewSetSpeed(float currVal, float toatlVal, float scaleVal)
    {
        GameView.instance.SetSpeed(currVal, toatlVal, scaleVal);
    }
    
    public void GameViewSetRound(int currVal,int totalVal)
    {
        GameView.instance.SetRound(currVal, totalVal);
    }

    public void GameViewSetTime(float currVal)
    {
        GameView.instance.SetTime(currVal);
    }

    public void GameViewSetCollect(LevelCollectVO[] collectList)
    {
        GameView.instance.SetCollect(collectList);
    }
    public void GameViewSetEnergy(float val, float totalVal)
    {
        GameView.instance.SetEnergy(val, totalVal);
    }

    public void GameViewSetAvatarData(AvatarLevelViewVO[] avatarData)
    {
        GameView.instance.SetAvatarData(avatarData);
    }

    public void GameViewSetAvatarLife(AvatarLifeViewVO[] lifeViewList)
    {
        GameView.instance.SetAvatarLife(lifeViewList);
    }
    
    public void GameViewSetRoadDirection(RoadDirectionType roadDirection)
    {
        GameView.instance.SetRoadDirection(roadDirection);
    }

    public void GameViewSetCombo(ComboType type, int count)
    {
        GameView.instance.SetCombo(type,count);
    }

    public void GameViewSetAttackTarget(bool isShow, Vector3 val)
    {
        GameView.instance.SetAttackTarget(isShow, val);
    }
    
    public void GameViewAddScore(ScoreTipType type, int id, int score)
    {
        GameView.instance.AddScore(type, id, score);
    }
    
    public void GameViewSkillAddFruit(bool isCD, float timeVal, float timeTotal, LevelStarType starType)
    {
        GameView.instance.SkillAddFruit(isCD, timeVal, timeTotal, starType);
    }

    public void GameViewSkillAutoSpeedUp(bool isCD, float timeVal, float timeTotal)
    {
        GameView.instance.SkillAutoSpeedUp(isCD, timeVal, timeTotal);
    }
    
    public void GameViewSkillStopFuel(bool isCD, float timeVal, float timeTotal)
    {
        GameView.instance.SkillStopFuel(isCD, timeVal, timeTotal);
    }

    public void GameViewSkillStopTime(bool isCD, float timeVal, float timeTotal)
    {
        GameView.instance.SkillStopTime(isCD, timeVal, timeTotal);
    }

    /// <summary>
    /// End-of-level buy offers go to BackBomUIInterface rather than GameView.
    /// </summary>
    public void GameViewGameEndBuyView(LevelType endType)
    {
        BackBomUIInterface.instance.ShowEnergyShortPanel(endType);
    }
    

    public void GameViewBuyWeapon(int weaponId)
    {
        // OpenView returns the opened GameObject, which must carry a GameBuyWeaponView to receive
        // the weapon id.
        GameObject go = UIManager.OpenView("GameBuyWeapon", "GameView");
        go.GetComponent<GameBuyWeaponView>().SetBuyWeapon(weaponId);
    }

    public void GameViewRemoveLife(int avatarLifeListInd, int lifeVal, bool isBig)
    {
        GameView.instance.RemoveLife(avatarLifeListInd, lifeVal, isBig);
    }

    public void GameViewPlayerAddLife(int lifeVal)
    {
        GameView.instance.PlayerAddLife(lifeVal);
    }

    public void GameViewGhostReset(int ghostIconInd,string ghostName)
    {
        GameView.instance.GhostReset(ghostIconInd, ghostName);
    }

    public void GameViewKillGhost(int ghostIconInd, int killCount, string ghostName)
    {
        GameView.instance.KillGhost(ghostIconInd, killCount,ghostName);
    }
    public void GameViewKillPlebs(int killCount)
    {
        GameView.instance.KillPlebs(killCount);
    }
    
    public void GameViewRepeatTip(ItemRepeatType repeatType, int count, Vector3 vec)
    {
        GameView.instance.RepeatTip(repeatType, count, vec);
    }
    
    public void GameViewShowLastRound()
    {
        GameView.instance.ShowLastRound();
    }

    public void GameViewUpdateWeaponIcon()
    {
        // Refreshes the weapon icon with a fixed argument of 0.
        GameView.instance.UpdateWeaponIcon(0);
    }

    public void GameViewSetSpeedupType(SpeedUpType speedupType)
    {
        GameView.instance.SetSpeedupType(speedupType);
    }

    public void GameViewGameEnd()
    {
        // Sets GameView's gameEnd field directly instead of calling a method.
        GameView.instance.gameEnd = true;
    }

    public int SelectViewPanel()
    {
        if (SelectView.instance != null)
            return SelectView.instance.panelIndex;
        return 1;//创建关卡界面返回1，皮肤界面返回0。
    }
    
    public void VersusStartViewTimeStart()
    {
        // When preGuanQia is -999, no push starts and the level tip is shown instead.
        if (UILocalData.preGuanQia != -999)
        {
            // 1 when preGuanQia equals level_Max plus 1: with level_Max at 4, preGuanQia 5 gives
            // Once_Times; any other value gives Twice_Times, so No_Times is not sent from here.
            int enterTimes = DataItemCenter.GetItemCount(DataItemID.level_Max) + 1 == UILocalData.preGuanQia ? 1 : 0;//当前闯关进度
            DataPushPlayTimesType playTimesType = DataPushPlayTimesType.No_Times;
            switch (enterTimes)
            {
                case 1:
                    playTimesType = DataPushPlayTimesType.Once_Times;
                    break;
                default:
                    playTimesType = DataPushPlayTimesType.Twice_Times;
                    break;
            }
            UnityEngine.Debug.Log("DataPushPlayTimesType = " + playTimesType);
            PushManager.StartPush(UILocalData.preGuanQia, DataPushGameSite.Customs_list, playTimesType);
        }
        else
        {
            VersusStartView.instance.ShowLevelTip();
        }
        UnityEngine.Debug.Log("ddd");
    }

    public void VersusStartViewBlackStart(bool isFront, float duration)
    {
        VersusStartView.instance.ShowBlack(isFront, duration);
    }

    public void ShowAlertTip(string s)
    {
        UIManager.instance.ShowAlertTip(s);
    }

    public void AddCollectedCoin(int count)
    {
        // Adds the bonus from GetCoinAdd to the collected count before storing; if the sum has a
        // fraction, the cast drops it.
        DataItemCenter.AddItemCount(DataItemID.coin,(int)(count + BackBomUIInterface.instance.GetCoinAdd()));
    }

    public void StartPush(int levelId)
    {
        PushManager.StartPush(levelId);
    }

    public void StartPushAutoSelect(int levelId)
    {
        // Same push as StartPush but with the result-menu site and the No_Times mode.
        PushManager.StartPush(levelId, DataPushGameSite.List_menu_result , DataPushPlayTimesType.No_Times);
    }

    public void CameraVersusStartView_ShowAvatarPanel(int _index,string _name)
    {
        CameraVersusStartView.instance.ShowAvatarPanel(_index, _name);
    }
    public void CameraVersusStartView_SetAvatarBarClose()
    {
        CameraVersusStartView.instance.SetAvatarBarClose();
    }

    public bool CheckItemIsOnTry(int _itemId)
    {
        // True only while a trial is still running and the item is the one on trial.
        if (!TrySystem.instance.ContinueTry())
            return false;
        if (_itemId == TrySystem.instance.GetTryItem())
            return true;
        return false;
    }
}
