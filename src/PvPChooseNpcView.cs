/*
 * Runs a PvP matchmaking screen: it shows the player slot, fills the NPC slots one by one after
 * start, then sets up and loads a PvP level. OnClickStart randomises npcLevelOrder, computes
 * playerSpeedIntervalId and playerFightValue, and starts the FindNpc coroutine; cancel stops that
 * coroutine and resets the slots. isButtonCanClick blocks repeat taps on start, return and shop,
 * while cancel only acts while it is false. StartGame reads UILocalData.pvpNpcList, which is
 * cleared on each start and indexed 0 to 2, so it must hold at least three entries by then. While
 * isHandChange is true, a hand sprite swaps between two sprite names on a timer, and the coin,
 * diamond and integral counts refresh on ItemCountChangeEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvPChooseNpcView : BaseTweenView
{
    public static PvPChooseNpcView instance;

    public string notGameWord = "待匹配...";
    public string inGameWord = "等待其他玩家加入...";

    public PvPChooseNpcViewItem player;
    public PvPChooseNpcViewItem[] npc;

    public GameObject connectedSucceedObj;

    /// <summary>
    /// The tolerance used by CheckPlayerSpeedInterval; its absolute value is used.
    /// </summary>
    public float speedInterval = 10;
    [HideInInspector]
    public int playerSpeedIntervalId = 0;
    /// <summary>
    /// Refilled on each start from MathUtils.RandomArrayInRange over 0 to its length.
    /// </summary>
    public int[] npcLevelOrder = new int[3];
    public int playerFightValue = 0;

    /// <summary>
    /// The wait before each NPC slot connects. showTime is the wait after all NPCs are found,
    /// before StartGame.
    /// </summary>
    public float everyNpcDelayTime = 1.5f;
    public float showTime = 3f;

    public GameObject gameStartButton;
    public GameObject gameCancelButton;

    public UINum coinNum;
    public UINum diamondNum;
    public UINum integralNum;
    [HideInInspector]
    public bool isButtonCanClick = true;

    /// <summary>
    /// Grows every frame in OnUpdate; ChangeHand resets it through its ref parameter.
    /// </summary>
    private float curHandTime = 0;
    public float changeHandTime;
    public UISprite handSprite;
    public bool isHandChange = true;
    public string upHand;
    public string downHand;
    private void Awake()
    {
        instance = this;

        // Paired with the removeListener call in OnDestroy.
        GameEventDispatcher.addListener("ItemCountChangeEvent", new OnGameEvent(SetCurData));
    }

    void Start()
    {
        // The player slot connects immediately and the currency counts are shown before any event
        // arrives.
        SetPlayerConnect();
        SetCurData();
    }
    void OnDestroy()
    {

        GameEventDispatcher.removeListener("ItemCountChangeEvent", new OnGameEvent(SetCurData));
    }
    protected override void OnUpdate()
    {
        base.OnUpdate();
        curHandTime += Time.deltaTime;
        ChangeHand(ref curHandTime);
    }
    void RollNpcLevelOrder()
    {
        int[] order = MathUtils.RandomArrayInRange(0, npcLevelOrder.Length);
        for (int i = 0; i < order.Length; i++)
        {
            npcLevelOrder[i] = order[i];
        }
    }
    /// <summary>
    /// Takes the equipped snowboard's avatarSpeedMax and picks the first NPC info entry whose
    /// averageSpeed is within speedInterval of it; the result is 0 if none match. For example, with
    /// an interval of 10, a player speed of 55 and averages 30, 50 and 60, the first entry is 25
    /// away and the second is 5 away, so the result is index 1.
    /// </summary>
    void CheckPlayerSpeedInterval()
    {
        int itemId = GameDataManager.getVali(G_DataType.自动使用雪板选择);
        int level = DataItemCenter.GetItemLevel(itemId);
        float playerSpeedAvatar = DataCenter.GetDataSnowboardLevel(itemId, level).avatarSpeedMax;
        List<DataPvpNpcInfo> list = DataCenter.dataPvpNpcInfoList;
        int intervalId = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (Mathf.Abs(list[i].averageSpeed - playerSpeedAvatar) <= Mathf.Abs(PvPChooseNpcView.instance.speedInterval))
            {
                intervalId = i;
                break;
            }
        }
        playerSpeedIntervalId = intervalId;
    }
    /// <summary>
    /// Sums the fight values of the board, the role and the weapon, where the weapon counts only
    /// when its id is nonzero, plus a bonus from the count of item 803: 1 gives 500, 2 gives 750, 3
    /// gives 1000, and anything else gives 0. For example, a board of 1200, a role of 800, no
    /// weapon and a count of 2 give 2750.
    /// </summary>
    void SetPlayerFightValue()
    {
        int boardItemId = GameDataManager.getVali(G_DataType.自动使用雪板选择);
        int boardLevel = DataItemCenter.GetItemLevel(boardItemId);
        int boardValue = DataCenter.GetDataSnowboardLevel(boardItemId, boardLevel).fightValue;
        int roleItemId = GameDataManager.getVali(G_DataType.自动使用角色);
        int roleLevel = DataItemCenter.GetItemLevel(roleItemId);
        int roleValue = DataCenter.GetDataRoleLevel(roleItemId, roleLevel).fightValue;
        int WeaponItemId = GameDataManager.getVali(G_DataType.自动使用武器);
        int weaponValue = 0;
        if (WeaponItemId != 0)
        {
            int WeaponLevel = DataItemCenter.GetItemLevel(WeaponItemId);
            weaponValue = DataCenter.GetDataWeaponLevel(WeaponItemId, WeaponLevel).fightValue;
        }
        int advanceNum = 0;
        switch (DataItemCenter.GetItemCount(803))
        {
            case 1:
                advanceNum = 500;
                break;
            case 2:
                advanceNum = 750;
                break;
            case 3:
                advanceNum = 1000;
                break;
            default:
                break;
        }
        instance.playerFightValue = boardValue + roleValue + weaponValue + advanceNum;
    }
    void GameConnected()
    {
        SetNpcConnect();
    }
    void GameCancel()
    {
        for (int i = 0; i < npc.Length; i++)
        {
            npc[i].GameCancel();
        }
    }
    void SetPlayerConnect()
    {
        player.GameConnected(true);
    }
    void SetNpcConnect()
    {
        StartCoroutine(FindNpc());
    }
    /// <summary>
    /// With three NPCs and a 1.5 s delay, the NPCs connect at 1.5, 3.0 and 4.5 s, success shows at
    /// 5.0 s, and with a showTime of 3 the game starts at 8.0 s.
    /// </summary>
    IEnumerator FindNpc()
    {
        float waitTime = UnityEngine.Random.Range(1, everyNpcDelayTime);
        for (int i = 0; i < npc.Length; i++)
        {
            yield return new WaitForSeconds(everyNpcDelayTime);
            npc[i].GameConnected(_isPlayer: false);
        }
        yield return new WaitForSeconds(0.5f);
        SucceedToFindNpc();
        yield return new WaitForSeconds(showTime);
        StartGame();
    }
    void SucceedToFindNpc()
    {
        player.GameStart();
        for (int i = 0; i < npc.Length; i++)
        {
            npc[i].GameStart();
        }
        // After success the cancel button is hidden, so the countdown to StartGame can no longer
        // be stopped from this screen.
        gameCancelButton.SetActive(false);
        connectedSucceedObj.SetActive(true);
    }

    /// <summary>
    /// pvpNpcList is cleared before the NPCs connect so it holds only this round's entries. The
    /// order, speed interval and fight value are computed before GameConnected starts the
    /// coroutine.
    /// </summary>
    public void OnClickStart()
    {
        if (isButtonCanClick == false) return;
        isButtonCanClick = false;
        UILocalData.pvpNpcList.Clear();
        gameStartButton.SetActive(false);
        gameCancelButton.SetActive(true);
        RollNpcLevelOrder();
        CheckPlayerSpeedInterval();
        SetPlayerFightValue();
        GameConnected();
        // Hides the hand on the next update.
        isHandChange = false;
        for (int i = 0; i < npc.Length; i++)
        {
            npc[i].notObjLable.text = instance.inGameWord;
        }
    }
    /// <summary>
    /// Acts only while a start is in progress. StopAllCoroutines halts FindNpc along with any other
    /// coroutine on this behaviour.
    /// </summary>
    public void OnClickCancel()
    {
        if (isButtonCanClick == true) return;
        isButtonCanClick = true;
        gameStartButton.SetActive(true);
        gameCancelButton.SetActive(false);
        GameCancel();
        StopAllCoroutines();
        isHandChange = true;
    }
    protected override void OnBack()
    {
        base.OnBack();
        OnClickReturn();
    }
    /// <summary>
    /// isButtonCanClick is left false because the view closes.
    /// </summary>
    public void OnClickReturn()
    {
        if (isButtonCanClick == false) return;
        isButtonCanClick = false;
        UIManager.OpenView("PvPStartView", "PvPChooseNpcView");
        UIManager.CloseView("PvPChooseNpcView");
    }
    /// <summary>
    /// Collects the ids of activity levels of type pvp仅建模 and returns one at random. Because the
    /// integer Random.Range excludes its upper bound, the index stays inside the list, but an empty
    /// list throws when indexed at 0.
    /// </summary>
    int GetLevelId()
    {
        List<int> list = new List<int>();
        List<DataLevelVO> datalist = DataCenter.dataLevelActivityList;
        foreach (var item in datalist)
        {
            if (item.levelType == LevelType.pvp仅建模)
            {
                list.Add(item.levelId);
            }
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    void StartGame()
    {
        PortMgr.portGame.SetCurrLevel(LevelGameType.Pvp, GetLevelId());
        List<PvPNpcAttVO> npcAtt = UILocalData.pvpNpcList;
        // One two-column table per NPC: column 0 holds distanceFromPlayer and column 1 holds
        // speedTimes, so a speedList of two entries gives a 2×2 table.
        float[][,] speedLists = new float[npcAtt.Count][,];
        for (int i = 0; i < speedLists.Length; i++)
        {
            speedLists[i] = new float[npcAtt[i].speedList.Length, 2];
            for (int j = 0; j < npcAtt[i].speedList.Length; j++)
            {
                speedLists[i][j, 0] = npcAtt[i].speedList[j].distanceFromPlayer;
                speedLists[i][j, 1] = npcAtt[i].speedList[j].speedTimes;
            }
        }

        // Only entries 0 to 2 go into these arrays, while speedLists covers every entry in the
        // list.
        PortMgr.portGame.SetLevelRoad(
            new int[3] { npcAtt[0].roleId, npcAtt[1].roleId, npcAtt[2].roleId},
            new int[3] { npcAtt[0].snowboardId, npcAtt[1].snowboardId, npcAtt[2].snowboardId},
            new int[3] { npcAtt[0].weaponId, npcAtt[1].weaponId, npcAtt[2].weaponId},
            speedLists,
            new int[3] { npcAtt[0].speedMax, npcAtt[1].speedMax, npcAtt[2].speedMax},
            new int[3] { npcAtt[0].acceleration, npcAtt[1].acceleration, npcAtt[2].acceleration},
            new int[3] { npcAtt[0].maxLife, npcAtt[1].maxLife, npcAtt[2].maxLife},
            new int[3] { npcAtt[0].attackValue, npcAtt[1].attackValue, npcAtt[2].attackValue},
            new int[3] { npcAtt[0].attackWidth, npcAtt[1].attackWidth, npcAtt[2].attackWidth},
            new int[3] { npcAtt[0].attackLength, npcAtt[1].attackLength, npcAtt[2].attackLength});
        GameDataManager.setVal(G_DataType.选中关卡类型, 2);
        Loader.GotoGame();
    }
    /// <summary>
    /// isButtonCanClick stays false after the shop opens; nothing here resets it.
    /// </summary>
    public void OnClickOpenShop()
    {
        if (isButtonCanClick == false) return;
        isButtonCanClick = false;
        UIManager.OpenView("ShopView", "PvPStartView");
    }
    /// <summary>
    /// The null defaults let this run both directly from Start and as the event handler.
    /// </summary>
    void SetCurData(object sender = null, GameEvent evt = null)
    {
        coinNum.SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
        diamondNum.SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
        integralNum.SetValue(DataItemCenter.GetItemCount(DataItemID.integral));
    }
    /// <summary>
    /// While isHandChange is false, the hand's parent is hidden each frame but the timer keeps
    /// growing, so the first swap after re-enabling can happen at once. Any sprite name other than
    /// upHand switches to upHand.
    /// </summary>
    void ChangeHand(ref float _curTime)
    {
        if (isHandChange == false)
        {
            handSprite.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            handSprite.transform.parent.gameObject.SetActive(true);
            if (_curTime < changeHandTime)
            {
                return;
            }
            if (handSprite.spriteName == upHand)
            {
                handSprite.spriteName = downHand;
            }
            else
            {
                handSprite.spriteName = upHand;
            }
            _curTime = 0f;
        }
    }
}
