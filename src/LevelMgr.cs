/*
 * A scene-persistent singleton that holds the chosen level type and id. SetCurrLevel must run
 * before StartLevel, which loads that level's record, places its items on the current track and
 * creates fresh flags and a new LevelGameLogic. Update then drives that logic every frame until
 * EndLevel clears it. GameEnd runs once per level: it stops the player and the versus state, saves
 * stars, and starts a countdown. When the countdown ends, Update opens the result view that
 * matches the level type.
 */
using UnityEngine;

/// <summary>
/// 关卡管理：记下要进的关卡（在主菜单选定），比赛开始时建立本局的状态和逻辑并每帧运行，
/// 比赛结束时保存星级并打开结算界面
/// </summary>
public class LevelMgr : MonoBehaviour
{
    public static LevelMgr instance;

    private LevelGameType levelGameType = LevelGameType.关卡;
    /// <summary>
    /// If SetCurrLevel was never called, the manager uses main-line level 1.
    /// </summary>
    private int levelId = 1;

    public DataLevelVO currLevelVO;
    public LevelFlags levelFlags = new LevelFlags();
    public LevelStarFlags starFlags = new LevelStarFlags();
    public LevelScoreFlags comboFlags = new LevelScoreFlags();
    public LevelGameLogic gameLogic;
    public bool isGameEnd;
    private float endViewTime = -1;

    void Awake()
    {
        instance = this;
        // Keeps the menu's selection alive through the Loading and Game scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void SetCurrLevel(LevelGameType levelGameTypeVal, int levelIdVal)
    {
        levelGameType = levelGameTypeVal;
        levelId = levelIdVal;
        // Writes the id into the game data under two keys.
        GameDataManager.setVal(G_DataType.LEVEL_NUM, levelIdVal);
        GameDataManager.setVal(G_DataType.Game_Level, levelIdVal);
    }

    public LevelGameType GetLevelGameType()
    {
        return levelGameType;
    }

    /// <summary>
    /// 比赛场景开始时调用：新的一局，关卡的道具放到赛道上
    /// </summary>
    public void StartLevel()
    {
        currLevelVO = DataCenter.GetDataLevel(levelId, levelGameType);
        // Filters items by the record's own id and round count.
        LevelItemsData.Load(currLevelVO.prefab).PlaceItems(TrackManager.Instance.CurrentPath, currLevelVO.levelId, currLevelVO.levelRoundTotal);
        levelFlags = new LevelFlags();
        starFlags = new LevelStarFlags();
        comboFlags = new LevelScoreFlags();
        isGameEnd = false;
        endViewTime = -1;
        gameLogic = new LevelGameLogic();
        // Init runs only after all per-level state has been replaced, so it sees the new flags.
        gameLogic.Init();
    }

    /// <summary>
    /// 离开比赛场景时调用
    /// </summary>
    public void EndLevel()
    {
        gameLogic = null;
    }

    void Update()
    {
        // Returning here also skips the end-view countdown, so EndLevel cancels a pending result
        // view.
        if (gameLogic == null)
        {
            return;
        }
        gameLogic.Update();
        // -1 means there is no countdown. The view opens on the first frame the time reaches zero
        // or below, and the time then stays non-positive, so it opens only once.
        if (endViewTime > 0)
        {
            endViewTime -= Time.deltaTime;
            if (endViewTime <= 0)
            {
                OpenEndView();
            }
        }
    }

    /// <summary>
    /// 比赛结束：停止所有赛手，保存星级和总星数，过一会儿打开结算界面
    /// </summary>
    public void GameEnd()
    {
        // Repeated calls in the same level are ignored; StartLevel clears the flag.
        if (isGameEnd)
        {
            return;
        }
        isGameEnd = true;
        CharHelper.GetAvatar().SetVersusEnd();
        if (VersusMgr.instance)
        {
            VersusMgr.instance.SetState(VersusState.end);
        }
        PortMgr.portUI.GameViewGameEnd();
        if (levelGameType == LevelGameType.关卡)
        {
            // Only improvements count. With 1 old star and 3 new ones, the total star count gains
            // 2 and 3 is saved; a worse run changes nothing.
            int oldStar = DataItemCenter.GetLevelStar(levelId);
            if (levelFlags.starCount > oldStar)
            {
                // 总星数（奖杯、关卡界面用）加上新得的星
                DataItemCenter.AddItemCount(DataItemID.level_Star, levelFlags.starCount - oldStar);
                DataItemCenter.SetLevelStar(levelId, levelFlags.starCount);
            }
            // Any run with at least one star raises the highest reached level to this id when the
            // stored value is lower.
            if (levelFlags.starCount > 0 && DataItemCenter.GetItemCount(DataItemID.level_Max) < levelId)
            {
                DataItemCenter.SetItemCount(DataItemID.level_Max, levelId);
            }
        }
        // The 0.01 floor keeps the countdown positive even when the end time is zero or negative,
        // so the view still opens on a later frame.
        endViewTime = Mathf.Max(0.01f, CharHelper.GetAvatar().attributes.VersusEndTime);
    }

    private void OpenEndView()
    {
        // PVP and activity levels have their own result views, and every other type uses
        // EndVictoryView.
        switch (levelGameType)
        {
            case LevelGameType.运动竞技:
                PortMgr.portUI.OpenView("PvPEndView", "GameView");
                break;
            case LevelGameType.活动:
                PortMgr.portUI.OpenView("GetPhoneMoneyEndView", "GameView");
                break;
            default:
                PortMgr.portUI.OpenView("EndVictoryView", "GameView");
                break;
        }
    }

    public float GetLevelTime()
    {
        return levelFlags.gameTimeCurr;
    }

    public int GetLevelScore()
    {
        return comboFlags.levelScore;
    }

    public void SetPause(bool val)
    {
        PauseManager.Instance.SetPause(val);
    }
}
