/*
 * Runs the victory result panel shown after a level is cleared. After the show tween ends it
 * waits, shows either the first-play weapon or a chest, builds normal and VIP reward icons from
 * the level's prop list, and stores the result for the level's star type for display later. Reward
 * data comes from PortMgr.portGame into rewardDatas and is split into normalRewards and
 * vipRewards; every object created is kept in rewardObj, so a VIP purchase can destroy and rebuild
 * the rewards. Leaving through OnGoOnClick or back credits coins and non-VIP rewards once, then
 * HideTweenEnd fixes equipment and goes back to the menu. A push button points at the first of
 * role, snowboard or weapon below level 5, or at a weapon that can evolve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HowinInspector;
using UnityEngine;
public class EndVictoryView : BaseTweenView
{
	
    /// <summary>
    /// Star objects are switched on by index, one per ShowAllStars call, so the array needs at
    /// least as many entries as the level's star count.
    /// </summary>
    public GameObject[] stars;

	
    public ReWardSpriteAndLable[] rewardSL;

	
    public List<ReWardKind> rewards;

    private ReWardKind curRewards;

    public GameObject rewardSprite;

    public GameObject rewardLable;

    public GameObject rewardObject;

    public GameObject vipRewardSprite;

    public GameObject vipRewardLable;

    public Transform normolTrans;

    public Transform normolLableTrans;

    public Transform normolParent;

    public Transform vipTrans;

    public Transform vipLableTrans;

    public Transform vipParent;

    public float rewardNormolDistance;

    public float rewardVipDistance;

	
    public GameObject shiJianSai;

    public GameObject jingSuSai;

    public GameObject shouJiSai;

    public GameObject nengLiangSai;

    [HowinInspectorLabel("击杀赛成绩对象")]
    public GameObject jiShaSai;

    /// <summary>
    /// Six digit slots that calcTime fills as three two-digit pairs, so the array needs at least
    /// six entries.
    /// </summary>
    public UINum[] gameTime;

    public GameObject datas;

    public UINum rank;

    public UINum distance;

    public UINum shijian;

    public UINum shouJiCount;

    [HowinInspectorLabel("击杀赛成绩")]
    public UINum jiShaCount;

    public UINum finalScoreNum;

    public int finalScore;

    /// <summary>
    /// dataCount and dataType are filled in ShowTweenEnd and read later by ShowNormolRewardTrue,
    /// which passes them to GuanKaSprite.
    /// </summary>
    private int dataCount;

    private LevelStarType dataType;

    /// <summary>
    /// Set in Awake, so other scripts can reach the panel that was created last.
    /// </summary>
    public static EndVictoryView instance;

    private float coinAdd;

    public GameObject missionSpritelab;

    public GameObject missionTxtLab;

    public Transform missionParent;

    public GameObject[] missionLab;

    private int curSpriteTypeIndex;

    /// <summary>
    /// Full prop list for the level. AddReward returns early when it is null, which is the case
    /// until ShowReward has run.
    /// </summary>
    private List<PropsDateVO> rewardDatas;

    /// <summary>
    /// Every label and sprite created by ShowReward, kept so RefreshReward can destroy them before
    /// building them again.
    /// </summary>
    private List<GameObject> rewardObj;

    private List<PropsDateVO> normalRewards;

    private List<PropsDateVO> vipRewards;

    public UIAtlas giftAtlas;

    public UIAtlas menuCommonAtlas;

    public UIAtlas headIconAtlas;

    public TweenRotation normolEndBox;

    public float boxRemoveTime;

    private GameObject normolBox;

    public string normolBoxOpen;

    public GameObject BoomParticle;

    public GameObject[] starParticle;

    public TweenPosition[] lastTween;

    public GameObject starsBackGround;

    public GameObject backGroundKuang;

    public GameObject backGroundParticle;

    public float showCoinDely;

    public GameObject upgradeButton;

    public GameObject wantStrongButton;

    public GameObject levelNumObj;

    public UISprite btnSprite;

    public UINum levelNum;

    private int pushId;

    public GameObject yellowEvoParticle;

    public UISprite vipSprite;

    public GameObject vipBtn;

    private bool isClick;

    public UILabel buyVipLable;

    public UISprite vipButtonLableSprite;

    public GameObject chestZHE_ZHAO;

    public GameObject chest;

    public TweenPosition chestTWP;

    public EndVChestItem chestItem;

    public GameObject cardSystem;

    public GameObject weaponModelObj;

    public GameObject showModel;

    public Transform modelTrans;

    public Transform weaponModelTrans;

    /// <summary>
    /// Runs after the first OnEnable, which is why OnEnable skips its work until isFirstShowPanel
    /// is cleared at the end of this method. Both reward parents start hidden and are shown later
    /// by BoxRemove.
    /// </summary>
    void Start()
    {
       

        ShowTweenInvoke();

        SetItemId();

        GetPushButtonMessage();

        RefreshPushButton();

        RefreVipMessage();

        vipParent.gameObject.SetActive(false);

        normolParent.gameObject.SetActive(false);

#region 埋点
        GameDataManager.setVal(G_DataType.levelGetGold,PortMgr.portGame.LevelGetGold());

        GameDataManager.setVal(G_DataType.currentSoce,PortMgr.portGame.LevelGetScore());

        GameDataManager.setVal(G_DataType.currentLevelStar,PortMgr.portGame.GetLevelFlags().starCount);

        GameDataManager.setVal(G_DataType.currentSpeed,DataItemCenter.GetRoadRotationSpeedIndex());

        JoymengManager.instance.logSender.sendPlayLog(true);//关卡完成埋点
#endregion
        
		// GetCoinMul returns 1, so coin and normal reward counts are used unchanged.
		goldMulAdd = GetCoinMul();

        isFirstShowPanel = false;
    }

    /// <summary>
    /// On later activations, for example after OnPushClick has hidden the panel and it is shown
    /// again, the push button is worked out again because equipment levels may have changed.
    /// </summary>
    void OnEnable()
    {
        if (isFirstShowPanel)return;
        GetPushButtonMessage();

        RefreshPushButton();
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Activates the single result block that matches the star type and writes the count into it.
    /// Star types not listed show no block, but the final score is still written.
    /// </summary>
    private void GuanKaSprite(LevelStarType _type,int count)
    {
        switch (_type)
        {
        case LevelStarType.Time:
        case LevelStarType.NotInGround:
            shiJianSai.SetActive(true);
			shijian.SetValue(count);
            break;
        case LevelStarType.Coin:
        case LevelStarType.Score:
        case LevelStarType.Jump:
        case LevelStarType.Distract:
            shouJiSai.SetActive(true);
			shouJiCount.SetValue(count);
            break;
        case LevelStarType.KilledEnemy:
            jiShaSai.SetActive(true);
            jiShaCount.SetValue(count);
            break;
        case LevelStarType.Rank:
            jingSuSai.SetActive(true);
			rank.SetValue(count);
            break;
        case LevelStarType.FlyDistance:
            nengLiangSai.SetActive(true);
			distance.SetValue(count);
            break;
        }
        finalScoreNum.SetValue(PortMgr.portGame.LevelGetScore());
    }

    /// <summary>
    /// Splits count into three two-digit pairs by dividing by 3600 and then by 60. Example: 7384
    /// gives min 2 (digits 0,2), then 184 left gives sec 3 (digits 0,3), then 4 left (digits 0,4).
    /// </summary>
    public void calcTime(int count)
    {
        var min = count/3600;
        gameTime[0].SetValue(min/10);
        gameTime[1].SetValue(min%10);
        count -= min*3600;
        var sec = count/60;
        gameTime[2].SetValue(sec/10);
        gameTime[3].SetValue(sec%10);
        count -= sec*60;
        var mesec = count;
        gameTime[4].SetValue(mesec/10);
        gameTime[5].SetValue(mesec%10);
    }
	

	/// <summary>
	/// Builds one mission label at slot 0 for the normal-mode level _num.
	/// </summary>
	public void ShowMissionLab(int _num,int count)
	{
        DataLevelVO lvo = DataCenter.GetDataLevel(_num, LevelGameType.normal);
		_num = Mathf.Max(_num, 0);
        CalcMissionLab(lvo, 0, 0, count);
	}

	/// <summary>
	/// Checks whether the level's star type is in spriteStarType. If it is, it builds a
	/// sprite-and-number item using the matching sprite name. If not, it builds a text label in
	/// which starInfo must contain a {0} placeholder for the count. starNum is not read.
	/// </summary>
	public void CalcMissionLab(DataLevelVO lvo,int starNum,int position, int count)
	{
		bool isSprite = false;
        for (int j = 0; j < LevelStarTypeVO.instance.spriteStarType.Length; j++)
        {
            if (lvo.starType == LevelStarTypeVO.instance.spriteStarType[j])
            {
                curSpriteTypeIndex = j;
                isSprite = true;
                break;
            }
        }
        GameObject tempLab;
        if (isSprite == true)
        {
            tempLab = (GameObject)Instantiate(missionSpritelab, missionLab[position].transform.position,Quaternion.identity);
            // Assigning parent keeps the world position given to Instantiate; the scale is then
            // set back to one under the new parent.
            tempLab.transform.parent = missionParent;
            tempLab.transform.localScale = Vector3.one;
            tempLab.GetComponent<LevelInfoViewMissionLabItem>().txtLableTxt = lvo.starInfo;
            tempLab.GetComponent<LevelInfoViewMissionLabItem>().spriteName = LevelStarTypeVO.instance.spriteTypeName[curSpriteTypeIndex];
            tempLab.GetComponent<LevelInfoViewMissionLabItem>().numLableTxt = count;
            tempLab.GetComponent<LevelInfoViewMissionLabItem>().ShowAll();
        }
        else
        {
            tempLab = (GameObject)Instantiate(missionTxtLab, missionLab[position].transform.position, Quaternion.identity);
            tempLab.transform.parent = missionParent;
            tempLab.transform.localScale = Vector3.one;
            // The count is wrapped in NGUI colour markup, which [-] closes, before it is formatted
            // into starInfo.
            string countText = "[07E4FE]" + count.ToString() + "[-]";
            tempLab.GetComponent<UILabel>().text = string.Format(lvo.starInfo, countText);
        }
	}

    /// <summary>
    /// Starts the delayed chest or weapon sequence, then scans the end scores of the level kept in
    /// boomLevelId. The FlyDistance entry gives finalScore, and the entry whose type matches the
    /// level's star type gives the count for later display. If several entries match, the last one
    /// wins; if none matches, the count stays 0.
    /// </summary>
    protected override void ShowTweenEnd()
    {
        base.ShowTweenEnd();

        StartCoroutine("WaitShowCoin");
        Invoke("ShowStarTween", showStarDelayTime);
        DataLevelVO levelVO = DataCenter.GetDataLevel(GameDataManager.getVali(G_DataType.boomLevelId), LevelGameType.normal);
        int starTypeCount=0;
        for (int j = 0; j < PortMgr.portGame.LevelEndScore().Length;j++ )
        {
            if(PortMgr.portGame.LevelEndScore()[j].type == LevelStarType.FlyDistance)
            {
                finalScore = PortMgr.portGame.LevelEndScore()[j].curr;
            }
            if(PortMgr.portGame.LevelEndScore()[j].type == levelVO.starType)
            {
                starTypeCount = PortMgr.portGame.LevelEndScore()[j].curr;
            }
        }
        dataType = levelVO.starType;
        dataCount = starTypeCount;
        
        ShowReward(levelVO.levelId, PortMgr.portGame.GetLevelFlags().starCount);
    }

    void ShowStarTween()
    {
		
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it clears the reward
    /// list and the refresh flag.
    /// </summary>
    void Reset()
    {
        isFreshReward = false;
        rewards = new List<ReWardKind>();
        curRewards = new ReWardKind();
    }

    /// <summary>
    /// Records a reward by overwriting the single curRewards field and appending it to rewards.
    /// </summary>
    public void RewardPlayer(RewardKindType reType, int count)
    {
        curRewards.kind = reType;
        curRewards.count = count;
        rewards.Add(curRewards);
    }

    /// <summary>
    /// Splits the level's props by their vip flag, then creates a label and a sprite for each entry
    /// whose count is not zero. The offset uses the loop index, so skipped entries leave gaps.
    /// Example: with a spacing of 100 and counts 5, 0, 3, items are placed at 0 and 200. Normal
    /// labels show the count times goldMulAdd, cut to an int; VIP labels show the raw count.
    /// </summary>
    public void ShowReward(int level,int starLv)
    {
        Debug.Log("level is " + level);
        // isSceondClick becomes true after a successful VIP purchase, so the rebuild in
        // RefreshReward asks for the props with that flag set.
        rewardDatas = PortMgr.portGame.LevelPropsDate_GetLevelProps(level, false,isSceondClick);
        normalRewards = new List<PropsDateVO>();
        vipRewards = new List<PropsDateVO>();
        rewardObj = new List<GameObject>();
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            if (!rewardDatas[i].vip)
            {
                normalRewards.Add(rewardDatas[i]);
            }
            else
            {
                vipRewards.Add(rewardDatas[i]);
            }
        }
        for (int i = 0; i < normalRewards.Count; i++)
        {
            PropsDateVO tempPs = normalRewards[i];
            Item temItem = ItemManager.instance.GetItem(tempPs.id);
            if (tempPs.curCount == 0)
                continue;
            GameObject tempLableGO = (GameObject) Instantiate(rewardLable, normolLableTrans.position + new Vector3(rewardNormolDistance*i, 0, 0), Quaternion.identity);
            tempLableGO.transform.parent = normolLableTrans;
            tempLableGO.transform.localScale = Vector3.one;
            // localPosition replaces the world position given to Instantiate.
            tempLableGO.transform.localPosition = new Vector3(rewardNormolDistance*i, 0, 0);
            tempLableGO.GetComponent<UILabel>().text = "x" + (int)(tempPs.curCount*goldMulAdd);
            rewardObj.Add(tempLableGO);
            GameObject tempSpriteGO = (GameObject) Instantiate(rewardSprite, normolTrans.position + new Vector3(rewardNormolDistance*i, 0, 0), Quaternion.identity);
            tempSpriteGO.transform.parent = normolTrans;
            tempSpriteGO.transform.localScale = Vector3.one;
            tempSpriteGO.transform.localPosition = new Vector3(rewardNormolDistance * i, 0, 0);
            tempSpriteGO.GetComponent<UISprite>().spriteName = tempPs.spriteName;
            tempSpriteGO.GetComponent<UISprite>().atlas = GetAtlas(tempPs.atlasName);
            rewardObj.Add(tempSpriteGO);
        }
        for (int i = 0; i < vipRewards.Count; i++)
        {
            PropsDateVO tempPs = vipRewards[i];
            Item temItem = ItemManager.instance.GetItem(tempPs.id);
            if (tempPs.curCount == 0)
                continue;
            GameObject tempLableGO = (GameObject) Instantiate(vipRewardLable, vipLableTrans.position + new Vector3(rewardVipDistance*i, 0, 0), Quaternion.identity);
            tempLableGO.transform.parent = vipLableTrans;
            tempLableGO.transform.localScale = Vector3.one;
            tempLableGO.transform.localPosition = new Vector3(rewardVipDistance * i, 0, 0);
            tempLableGO.GetComponent<UILabel>().text = "x" + tempPs.curCount;
            rewardObj.Add(tempLableGO);
            GameObject tempSpriteGO = (GameObject) Instantiate(vipRewardSprite, vipTrans.position + new Vector3(rewardVipDistance*i, 0, 0), Quaternion.identity);
            tempSpriteGO.transform.parent = vipTrans;
            tempSpriteGO.transform.localScale = Vector3.one;
            tempSpriteGO.transform.localPosition = new Vector3(rewardVipDistance * i, 0, 0);
            tempSpriteGO.GetComponent<UISprite>().spriteName = tempPs.spriteName;
            tempSpriteGO.GetComponent<UISprite>().atlas = GetAtlas(tempPs.atlasName);
            // The objects are moved under vipParent after they are positioned. Assigning parent
            // keeps their world placement, and ShowVipRewardTrue can then show them all at once.
            tempLableGO.transform.parent = vipParent;
            tempSpriteGO.transform.parent = vipParent;
            rewardObj.Add(tempSpriteGO);
            
        }
    }

    /// <summary>
    /// Maps an atlas name from the prop data to one of the three assigned atlases. Any other name
    /// gives null.
    /// </summary>
    private UIAtlas GetAtlas(string _atlasName)
    {
        switch (_atlasName)
        {
            case "MenuCommon":
                return menuCommonAtlas;
            case "headIcon":
                return headIconAtlas;
            case "menuGiftAltas":
                return giftAtlas;
            default:
                return null;
        }
    }

    public void ShowNormolRewardTrue()
    {
        normolParent.gameObject.SetActive(true);
        
        datas.SetActive(true);

        GuanKaSprite(dataType, dataCount);
    }

    public void ShowVipRewardTrue()
    {
        vipParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the rotation tween and stores the current rotation as its start, so the box stays
    /// where it is. It then swaps in the open sprite, plays the burst particle, and after
    /// boxRemoveTime seconds shows the rewards.
    /// </summary>
    public void OpenNormolBox(TweenRotation _twRo,string openBoxName)
    {
        _twRo.enabled = false;
        _twRo.SetStartToCurrentValue();
        _twRo.gameObject.GetComponent<UISprite>().spriteName = openBoxName;
        normolBox = _twRo.gameObject;
        BoomParticle.SetActive(true);
        BoomParticle.particleSystem.Play();
        Invoke("BoxRemove", boxRemoveTime);
    }

    /// <summary>
    /// Reveals both reward groups and the result block. WaitShowCoin also calls it directly,
    /// without the delay used by OpenNormolBox.
    /// </summary>
    public void BoxRemove()
    {
        ShowNormolRewardTrue();
        ShowVipRewardTrue();
    }

    void ShowStars(int _starCount)
    {
        startCount = _starCount;
        ShowAllStars();
    }

    /// <summary>
    /// Each call shows and plays only the next star, up to startCount, so it has to be called again
    /// for every following star. Calls after the last star do nothing.
    /// </summary>
    public void ShowAllStars()
    {
        if (curStartCount < startCount)
        {
            stars[curStartCount].SetActive(true);
            stars[curStartCount].GetComponent<TweenScale>().ResetToBeginning();
            stars[curStartCount].GetComponent<TweenScale>().Play(true);
            curStartCount ++;
        }
    }

    /// <summary>
    /// The star sound always plays. The particle plays only for indices below the star count, and
    /// the last earned star also starts the closing tweens. Example: with 3 stars, _num 2 starts
    /// them.
    /// </summary>
    public void ShowStarParticle(int _num)
    {
        PortMgr.portSound.PlayFx(SndIdInGame.star);
       
        if (_num < startCount)
        {
            if (_num == startCount - 1)
            {
                ShowLastTween();
            }
            starParticle[_num].particleSystem.Play();
        }
    }

    public void ShowLastTween()
    {
        for (int i = 0; i < lastTween.Length; i++)
        {
            lastTween[i].enabled = true;
        }
    }

    public void StartToShowStars()
    {
        ShowStars(PortMgr.portGame.GetLevelFlags().starCount);
    }

    /// <summary>
    /// Replays the scale tween of the star at curStartCount; before any star has been shown, that
    /// is the first star.
    /// </summary>
    public void StartToShowBackGround()
    {
        backGroundKuang.transform.rotation = Quaternion.Euler(Vector3.zero);
        starsBackGround.SetActive(true);
        stars[curStartCount].GetComponent<TweenScale>().ResetToBeginning();
        stars[curStartCount].GetComponent<TweenScale>().Play(true);
        backGroundParticle.particleSystem.Play();
    }

    public void OnEndOffGmaeClick()
    {
    }

    /// <summary>
    /// IsNoneClick lets only the first click through, so rewards are credited once even if go-on or
    /// back is pressed again.
    /// </summary>
    public void OnGoOnClick()
    {
        if (IsNoneClick(EndViewClickType.GO_ON))return;
        AddReward();
		
        HideTween();
    }

    protected override void OnBack()
    {
        OnGoOnClick();
    }

    /// <summary>
    /// Credits level gold times goldMulAdd, then every non-VIP prop. Fragments are also recorded as
    /// new with their raw count. VIP props are not credited here; BuyVipResult credits them when a
    /// purchase succeeds.
    /// </summary>
    public void AddReward()
    {
#region 金币
        int gold = PortMgr.portGame.LevelGetGold();
		DataItemCenter.AddItemCount(DataItemID.coin,(int)(gold * goldMulAdd));
#endregion

        bool unlockOrNot=false;
        
        if (DataItemCenter.GetItemCount(803) >= 3)
        {
            unlockOrNot = true;
        }

        if (rewardDatas == null) return;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            PropsDateVO tempPs = rewardDatas[i];
            if (!tempPs.vip)
            {
                if (DataItemCenter.CheckItemTag(tempPs.id,"fragment"))
                {
                    UILocalData.SetNewFragment(tempPs.id, tempPs.curCount);
                }
                DataItemCenter.AddItemCount(tempPs.id, (int)(tempPs.curCount * goldMulAdd));
            }
        }
    }

    /// <summary>
    /// After closing both views, clears the equipped weapon when its id is 0 or none is owned.
    /// Then, if the try system continues, equips its item by tag, and finally loads the menu.
    /// </summary>
    protected override void HideTweenEnd()
    {
        base.HideTweenEnd();
        UIManager.CloseView("EndVictoryView");
        UIManager.CloseView("GameView");
		int num = PortMgr.portGame.GetLevelFlags().starCount;
		int levelid = BackBomUIInterface.instance.LevelId;


        int weaponId = GameDataManager.getVali(G_DataType.currentEquipWeapon);

        if (weaponId == 0 || DataItemCenter.GetItemCount(weaponId)<=0)
        {
            GameDataManager.setVal(G_DataType.currentEquipWeapon, 0);
        }

        if (TrySystem.instance.ContinueTry())
        {
            int _itemId = TrySystem.instance.GetTryItem();
            if(_itemId!=0)CheckItem(_itemId);
        }
        
        Loader.GotoMenu();
    }

    /// <summary>
    /// The tags are checked one after another without else, so an item carrying more than one tag
    /// fills every matching slot.
    /// </summary>
    private void CheckItem(int _itemId)
    {
            if (DataItemCenter.CheckItemTag(_itemId, "avatar"))
            {
                GameDataManager.setVal(G_DataType.currentEquipHuman, _itemId);
            }
            if (DataItemCenter.CheckItemTag(_itemId, "snowboard"))
            {
                GameDataManager.setVal(G_DataType.currentEquipSnow, _itemId);
            }
            if (DataItemCenter.CheckItemTag(_itemId, "weapon"))
            {
                GameDataManager.setVal(G_DataType.currentEquipWeapon, _itemId);
            }
    }

    /// <summary>
    /// Returns true when some click has already been recorded. Otherwise it stores this click type
    /// and returns false, so each later call returns true.
    /// </summary>
    private bool IsNoneClick(EndViewClickType type)
    {
        if(clickType != EndViewClickType.NONE)
        {
            return true;
        }
        else
        {
            clickType = type;
            return false;
        }
    }

    /// <summary>
    /// Waits showCoinDely seconds. The first time only, it marks the weapon as given and shows it;
    /// otherwise it starts the chest. In both cases it reveals the rewards at once.
    /// </summary>
    IEnumerator WaitShowCoin()
    {
        yield return new WaitForSeconds(showCoinDely);
        if (DataItemCenter.GetFirstPlayGetWeapon() == 0)
        {
            DataItemCenter.SetFirstPlayGetWeapon();
            ShowWeapon();
        }
        else ChestStart();
        BoxRemove();
    }

    EndViewClickType clickType = EndViewClickType.NONE;

    public int showStarDelayTime = 0;

    public int curRank = 123;

    /// <summary>
    /// Only GetCoinMul sets this, in Start. It scales the displayed normal counts and the credited
    /// gold and props.
    /// </summary>
    private float goldMulAdd = 1;

    /// <summary>
    /// True until Start ends, which keeps OnEnable from running before roleid and skateid are set.
    /// </summary>
    private bool isFirstShowPanel = true;

    private bool isSceondClick = false;

    public bool ifOpen = true;

    /// <summary>
    /// Index of the next star to show; startCount is the number of stars earned.
    /// </summary>
    private int curStartCount=0;

    private int startCount=0;

    [HideInInspector]
    public int num1 = 0;
    [HideInInspector]
    public int num2 = 1;
    [HideInInspector]
    public int num3 = 2;

    private bool isTest = false;

    private bool isEvoLution = false;

    public int roleid = -1, skateid = -1, weaponId = -1;
    private int levelNumCount;

    public int ShowVipGainStr = 8;

    public bool isFreshReward = false;

    public float modelScaleSize = 0f;

    public float modelForwardDistance = 0f;

    public float weaponModelScale = 0f;

    private string modelAniName = "";

    void SetItemId()
    {
        roleid = GameDataManager.getVali(G_DataType.currentEquipHuman);

        skateid = GameDataManager.getVali(G_DataType.currentEquipSnow);
    }

    /// <summary>
    /// Picks the item to push, in this order: role below level 5, snowboard below level 5, weapon
    /// below level 5, then a weapon of level 5 or more whose classLevel is below 2, which is marked
    /// as evolution. pushId 0 means no button. A weapon that is missing or not owned gives 0 only
    /// when no role or snowboard was chosen.
    /// </summary>
    void GetPushButtonMessage()
    {
        bool isfinish = false;//是否已经找到推送ID
        isEvoLution = false;//是否为进化
        Item roleItem = DataItemCenter.GetItem(roleid);
        if (roleItem.Level < 5)
        {
            if (!isfinish)
            {
                pushId = roleid;
                isfinish = true;
            }
        }

        Item skateItem = DataItemCenter.GetItem(skateid);
        if (skateItem.Level < 5)
        {
            if (!isfinish)
            {
                pushId = skateid;
                isfinish = true;
            }
        }

        weaponId = GameDataManager.getVali(G_DataType.currentEquipWeapon);
        if (weaponId == 0 || DataItemCenter.GetItemCount(weaponId) <= 0)
        {
            if (!isfinish)
            {
                pushId = 0;
            }
        }
        else
        {
            Item weaponItem = DataItemCenter.GetItem(weaponId);
            if (weaponItem.Level < 5)
            {
                if (!isfinish)
                {
                    pushId = weaponId;
                    isfinish = true;
                }
            }
            else
            {
                DataWeaponVO weaponVO = DataCenter.GetDataWeapon(weaponId);
                if (weaponVO.classLevel < 2)
                {
                    if (!isfinish)
                    {
                        pushId = weaponId;
                        isEvoLution = true;
                        isfinish = true;
                    }
                }
            }
            if (!isfinish)
                pushId = 0;
        }
    }

    /// <summary>
    /// Hides both push buttons when there is nothing to push. For an upgrade it stores the levels
    /// left to level 5 (level 2 gives 3), which Update writes to levelNum every frame. For an
    /// evolution it shows the particle instead of a number.
    /// </summary>
    void RefreshPushButton()
    {
        if (pushId == 0)
        {
            upgradeButton.SetActive(false);
            wantStrongButton.SetActive(false);
        }
        else
        {
            upgradeButton.SetActive(true);
            wantStrongButton.SetActive(true);
            if (isTest)
            {
                btnSprite.spriteName = "tuisong_huoqu";
                levelNumObj.SetActive(false);
            }
            else
            {
                if (!isEvoLution)
                {
                    btnSprite.spriteName = "upgrade_word";
                    btnSprite.MakePixelPerfect();
                    levelNumObj.SetActive(true);
                    int levelsLeft = 5 - ItemManager.instance.GetItem(pushId).Level;
                    Debug.LogError("_itemid = " + pushId + " Level = " + levelsLeft);
                    levelNumCount = levelsLeft;
                    yellowEvoParticle.SetActive(false);
                }
                else
                {

                    yellowEvoParticle.SetActive(true);
                    btnSprite.spriteName = "EvolutionGreen";
                    btnSprite.MakePixelPerfect();
                    levelNumObj.SetActive(false);
                }
            }
        }
    }

    void Update()
    {
        levelNum.SetValue(levelNumCount);
    }

    /// <summary>
    /// In the non-test path it opens the one-key view for pushId and hides this panel; OnEnable
    /// recomputes the button when the panel comes back.
    /// </summary>
    public void OnPushClick()
    {
        if (isTest)
        {
            UIManager.CloseView("EndVictoryView");
            UIManager.OpenView(PhysicPackageView.PhysicalView, "None");
            PhysicPackageView.instance.PushAtEnd(1,pushId);
        }
        else
        {
            UIManager.OpenView("OneKeyOverView", "None");
            OneKeyOverView.instance.initView(pushId,0);
            this.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// isClick blocks repeated purchases and is released in BuyVipResult. The count of item 803 is
    /// used as the VIP level, and the price is taken from the buy entry whose count is one higher.
    /// Example: at count 1 it uses the price of entry 2. If no entry matches, the price stays 0.
    /// </summary>
    public void OnGetVipClick()
    {
        if (isClick) return;
        isClick = true;
        var item = ItemManager.instance.GetItem((ItemID)803);
        Debug.Log("vip count is " + item.Count);
        Debug.Log("vip count is " + item.Level);
        if (item.Count < 3)
        {

            DataPropBuyVO[] datas = DataCenter.GetPropBuyLevelList(803);
            int curPrice = 0; 
            for (int i = 0; i < datas.Length; i++)
            {
                if (datas[i].count == item.Count + 1)
                {
                    curPrice = datas[i].price;
                    break;
                }
            }
        
            SDKBuy.instance.ItemBuy(803, 1, curPrice, BuyVipResult, PayPos.vipPanel);
        }
        else
        {
            UIManager.instance.ShowAlertTip("奖励已领取");
        }
    }

    /// <summary>
    /// On success it unlocks a free lottery draw and grants the daily gift for the new tier (1, 2,
    /// or 3 for anything else), chosen by day of the month. It then sets item 803 to that tier,
    /// credits the VIP props and rebuilds the rewards with the second-click flag. The alert text
    /// starts with ShowVipGainStr line breaks, 8 by default.
    /// </summary>
    void BuyVipResult(bool isSuccess)
    {
        isClick = false;
        if (isSuccess)
        {
            LotteryView.SetSuperTimesFree();
        }
        int vipLevel = DataItemCenter.GetItemCount(803);
        if (isSuccess)
        {
            DataDailyGiftVO temgiftVO = DataCenter.GetDailyGiftList(System.DateTime.Now.Day);
            string tempStr = "";
            for (int i = 0; i < ShowVipGainStr; i++)
            {
                tempStr += "\n";
            }
            switch (vipLevel)
            {
                case 1:
                    tempStr = ReceiveRewardFunc(tempStr, temgiftVO.everyDayGetItemV1);
                    DataItemCenter.SetItemCount(803, 1);
                    tempStr += "并开启幸运夺宝免费抽取功能";
                    break;
                case 2:
                    tempStr = ReceiveRewardFunc(tempStr, temgiftVO.everyDayGetItemV2);
                    DataItemCenter.SetItemCount(803, 2);
                    tempStr += "幸运夺宝免费时间缩短";
                    break;
                default:
                    tempStr = ReceiveRewardFunc(tempStr, temgiftVO.everyDayGetItemV3);
                    DataItemCenter.SetItemCount(803, 3);
                    tempStr += "幸运夺宝免费时间缩短";
                    break;
            }
            UIManager.instance.ShowAlertTip(tempStr);
            if (vipRewards != null)
            {
                foreach (var item in vipRewards)
                {
                    DataItemCenter.AddItemCount(item.id, item.curCount);
                }
            }
            isSceondClick = true;
            RefreshReward();
            RefreVipMessage();
        }
    }

    /// <summary>
    /// Credits each gift item and marks fragments as new, adding a "name×count" line per item to
    /// the text it is given.
    /// </summary>
    private string ReceiveRewardFunc(string _str, DataDailyGiftItem[] _everyDayGetItemV)
    {
        for (int i = 0; i < _everyDayGetItemV.Length; i++)
        {
            if (DataItemCenter.CheckItemTag(_everyDayGetItemV[i].itemId, "fragment"))
            {
                UILocalData.SetNewFragment(_everyDayGetItemV[i].itemId, _everyDayGetItemV[i].count);
            }
            DataItemCenter.AddItemCount(_everyDayGetItemV[i].itemId, _everyDayGetItemV[i].count);
            _str += DataItemCenter.GetItem(_everyDayGetItemV[i].itemId).name + "×" + _everyDayGetItemV[i].count + "\n";
        }
        return _str;
    }

    /// <summary>
    /// Destroys the current reward objects and drops the list; ShowReward creates a new list.
    /// </summary>
    public void RefreshReward()
    {
        if(rewardObj != null)
        {
            foreach (var item in rewardObj)
            {
                Destroy(item);
            }
        }
        isFreshReward = true;
        rewardObj = null;
        // The rebuild reads the level through BackBomUIInterface, which keeps it as
        // G_DataType.boomLevelId like the first build.
        ShowReward(BackBomUIInterface.instance.LevelId, PortMgr.portGame.GetLevelFlags().starCount);
    }

    /// <summary>
    /// Level 0 and 1 have their own sprites; every higher level uses the same one.
    /// </summary>
    public string GetVipSpriteName(int level)
    {
        switch (level)
        {
            case 0:
                return "GoldVipReward";
            case 1:
                return "WhiteGoldVipReward";
            default:
                return "DiamondVipReward";
        }
    }

    /// <summary>
    /// Sets the price label from charge item 11 and the sprite from the VIP level held in item
    /// 803's count, and hides the VIP button from level 3 on.
    /// </summary>
    void RefreVipMessage()
    {
        UILocalData.SetButtonAdvanceTxt(buyVipLable, PaymentManager.instance.getChargeItem(11).money, "下一级VIP需要{0}元", true);
        UILocalData.SetPayButton(ButtonType.享受特权, null, vipButtonLableSprite);
        int vipLevel = DataItemCenter.GetItem(803).Count;
        int vipExp = DataItemCenter.GetItem(803).Level;
        vipSprite.spriteName = GetVipSpriteName(vipLevel);
        if (vipLevel >= 3)
        {
            vipBtn.SetActive(false);
        }
    }

    private float GetCoinMul()
    {
        return 1f;
    }

    /// <summary>
    /// Shows the chest overlay and chest, then replays the chest tween from its start.
    /// </summary>
    public void ChestStart()
    {
        chestZHE_ZHAO.SetActive(true);
        ShowChest();
        ChestMove();
    }

    void ShowChest()
    {
        chest.SetActive(true);
    }

    void ChestMove()
    {
        chestTWP.ResetToBeginning();
        chestTWP.PlayForward();
    }

    public void ChestDown()
    {
        chestItem.SetChestDown();
    }

    public void OpenChest()
    {
        chestItem.PlayOpenChest();
    }

    void HideChest()
    {
        chest.SetActive(false);
    }

    public void ShowCardSystem()
    {
        cardSystem.SetActive(true);
    }

    /// <summary>
    /// Hides the overlay and starts a push chosen by star count. 1 and 2 share one site, 3 uses
    /// another, and any other count starts no push.
    /// </summary>
    public void  ShowPush()
    {
        chestZHE_ZHAO.SetActive(false);
        switch (PortMgr.portGame.GetLevelFlags().starCount)
        {
            case 1:
            case 2:
                PushManager.StartPush(UILocalData.preGuanQia, DataPushGameSite.battleEndOne);
                break;
            case 3:
                PushManager.StartPush(UILocalData.preGuanQia, DataPushGameSite.battleEndTwo);
                break;
        }
    }

    /// <summary>
    /// Shows the equipped weapon's model and sets that weapon's count to 1. WaitShowCoin runs this
    /// only on the first play.
    /// </summary>
    void ShowWeapon()
    {
        chestZHE_ZHAO.SetActive(true);
        weaponModelObj.SetActive(true);
        CheckModelIcon(GameDataManager.getVali(G_DataType.currentEquipWeapon));
        DataItemCenter.SetItemCount(GameDataManager.getVali(G_DataType.currentEquipWeapon), 1);
    }

    /// <summary>
    /// Closing the weapon view continues into the same chest sequence that later plays use.
    /// </summary>
    public void OnClickSelectWeapon()
    {
        weaponModelObj.SetActive(false);
        ChestStart();
    }

    /// <summary>
    /// Chooses the data table by the item's first matching tag. It stores that entry's default
    /// animation name, builds and places the model, and plays it. Weapons use the weapon parent and
    /// scale. Items with none of the three tags create no model, and showModel is left unchanged.
    /// </summary>
    void CheckModelIcon(int _itemId)
    {
        Transform modelTransform = null;
        if (DataItemCenter.CheckItemTag(_itemId, "avatar"))
        {
            DataRoleVO tempRoleVO = DataCenter.GetDataRole(_itemId);
            modelAniName = tempRoleVO.UIAniDefault;
            modelTransform = SetIconModelTrans(CreatIconModel(tempRoleVO.prefab));
            ModelPlayAni(modelTransform.gameObject);
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "snowboard"))
        {
            DataSnowboardVO tempSkateVO = DataCenter.GetDataSnowboard(_itemId);
            modelAniName = tempSkateVO.UIAniDefault;
            modelTransform = SetIconModelTrans(CreatIconModel(tempSkateVO.prefab));
            ModelPlayAni(modelTransform.gameObject);
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "weapon"))
        {
            DataWeaponVO tempWeaponVO = DataCenter.GetDataWeapon(_itemId);
            modelAniName = tempWeaponVO.UIAniDefault;
            modelTransform = SetIconModelTrans(CreatIconModel(tempWeaponVO.prefab), true);

            ModelPlayAni(modelTransform.gameObject);
        }
        if (modelTransform != null) showModel = modelTransform.gameObject;
    }

    GameObject CreatIconModel(string _prefabName)
    {
        HowinLog.Log(new object[] { "CreatIconModel", _prefabName });
        // The prefab is loaded by name from the Resources folder under "UI/".
        return (GameObject)Instantiate(Resources.Load("UI/" + _prefabName));
    }

    /// <summary>
    /// Assigning parent keeps the world transform, so scale and local position are set afterwards.
    /// Both kinds share the same forward offset, modelForwardDistance.
    /// </summary>
    Transform SetIconModelTrans(GameObject _model,bool isWeapon = false)
    {
        Transform _modelTransform = _model.transform;
        if (isWeapon==false)
        {
            _modelTransform.parent = modelTrans;
            _modelTransform.localScale = Vector3.one * modelScaleSize;
        }
        else
        {
            _modelTransform.parent = weaponModelTrans;
            _modelTransform.localScale = Vector3.one * weaponModelScale;
        }
        _modelTransform.localPosition = Vector3.zero + Vector3.forward * modelForwardDistance;
        return _modelTransform;
    }

    /// <summary>
    /// Enables the animation component if it is off, then plays modelAniName with arguments 0, 0.
    /// </summary>
    void ModelPlayAni(GameObject _model)
    {
        if (_model.GetComponent<UIModelAnimator>().GetAni().enabled == false)
            _model.GetComponent<UIModelAnimator>().GetAni().enabled = true;
        _model.GetComponent<UIModelAnimator>().GetAni().Play(modelAniName, 0, 0);
    }

}

public class rewardItem{}
