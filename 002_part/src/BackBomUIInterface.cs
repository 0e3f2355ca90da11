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
    /// 当前进入的关卡
    /// </summary>
    public int LevelId;
    /// <summary>
    /// 结算时点击宝箱的次数
    /// </summary>
    public int ClickCount;
    /// <summary>
    /// 夺宝配置，由LotteryConfigCreater生成
    /// </summary>
    public List<SuperLotteryConfig> lotterySuperConfig;

    private BackBomUIInterface()
    {
        TextAsset asset = Resources.Load("LotteryConcig") as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(List<SuperLotteryConfig>), new XmlRootAttribute("LotteryConcig"));
        lotterySuperConfig = (List<SuperLotteryConfig>)serializer.Deserialize(new StringReader(asset.text));
    }
}
