/*
 * Process-wide singleton holding data shared by the result and lottery screens. The lottery config
 * is deserialized once, from an XML text asset in Resources, when the static instance is created
 * on first use of the class. LevelId is not cached; every get and set goes through
 * GameDataManager.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 结算和抽奖界面共用的数据：当前关卡、宝箱点击次数，以及夺宝配置(Resources/LotteryConcig)
/// </summary>
public class BackBomUIInterface
{
    public static readonly BackBomUIInterface instance = new BackBomUIInterface();

    /// <summary>
    /// 当前进入的关卡，存为boomLevelId供结算界面读取
    /// </summary>
    public int LevelId
    {
        get { return GameDataManager.getVali(G_DataType.boomLevelId, false); }
        set { GameDataManager.setVal(G_DataType.boomLevelId, value); }
    }
    /// <summary>
    /// 结算时点击宝箱的次数
    /// </summary>
    public int ClickCount;
    /// <summary>
    /// 夺宝配置，由LotteryConfigCreater生成
    /// </summary>
    public List<SuperLotteryConfig> lotterySuperConfig;

    /// <summary>
    /// 收集金币的额外奖励：VIP每级多得1个
    /// </summary>
    public float GetCoinAdd()
    {
        // The VIP item count is returned directly, so VIP level 3 gives 3 extra coins.
        return DataItemCenter.GetItemCount(DataItemID.vip);
    }

    /// <summary>
    /// 能量或时间用完时打开对应的购买界面：限时关卡打开时间界面，话费活动打开活动续玩界面，其它打开石油界面
    /// </summary>
    public void ShowEnergyShortPanel(LevelType endType)
    {
        // The time check comes before the activity check, so a timed activity level opens
        // TimeView.
        if (endType == LevelType.Time)
        {
            UIManager.OpenView("TimeView", "GameView");
        }
        else if (PortMgr.portGame.LevelGetLevelGameType() == LevelGameType.活动)
        {
            // 续玩界面显示剩余续玩次数和本局已得的话费
            UIManager.OpenView("GetPhoneMoneyActionAdvanceView", "GameView").GetComponent<GetPhoneMoneyActionAdvanceView>()
                .Init(GameView.instance.GetHuaFeiFuHuoTimes(), GameView.instance.GetHuaFeiCount());
        }
        else
        {
            UIManager.OpenView("OilView", "GameView");
        }
    }

    private BackBomUIInterface()
    {
        // If the asset is missing, asset is null, and the exception from asset.text surfaces as a
        // type initialization failure on first use of instance.
        TextAsset asset = Resources.Load("LotteryConcig") as TextAsset;
        // The XML root element must be named LotteryConcig for the list to deserialize.
        XmlSerializer serializer = new XmlSerializer(typeof(List<SuperLotteryConfig>), new XmlRootAttribute("LotteryConcig"));
        lotterySuperConfig = (List<SuperLotteryConfig>)serializer.Deserialize(new StringReader(asset.text));
    }
}
