/*
 * Reads the price table from the XML text asset on the first lookup, then serves its rows by id
 * from a static dictionary. The root element must be payConfig. Each row is a PayConfigItem
 * element, because XmlSerializer names list items after their type, and every price is an
 * attribute.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 价格表(Resources/Config/payConfig)的一行：用金币、钻石、碎片(buyInFragmentId)或人民币中的一种支付
/// </summary>
public class PayConfigItem
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("priceInCoin")]
    public int priceInCoin;
    [XmlAttribute("priceInDiamond")]
    public int priceInDiamond;
    [XmlAttribute("priceInFragment")]
    public int priceInFragment;
    [XmlAttribute("buyInFragmentId")]
    public int buyInFragmentId;
    [XmlAttribute("priceInMoney")]
    public int priceInMoney;
}

/// <summary>
/// 价格表
/// </summary>
public static class PayConfigManager
{
    private static Dictionary<int, PayConfigItem> payConfigDic;

    public static PayConfigItem getPayConfig(int priceId)
    {
        // Only the first call loads the table; later calls reuse the filled dictionary.
        if (payConfigDic == null)
        {
            payConfigDic = new Dictionary<int, PayConfigItem>();
            TextAsset asset = Resources.Load("Config/payConfig") as TextAsset;
            XmlSerializer serializer = new XmlSerializer(typeof(List<PayConfigItem>), new XmlRootAttribute("payConfig"));
            foreach (PayConfigItem item in (List<PayConfigItem>)serializer.Deserialize(new StringReader(asset.text)))
            {
                // Indexer assignment lets a repeated id replace the earlier row instead of
                // throwing.
                payConfigDic[item.id] = item;
            }
        }
        PayConfigItem config;
        // An unknown id leaves config null, which SDKBuy.Pay reports as a failed purchase.
        payConfigDic.TryGetValue(priceId, out config);
        return config;
    }
}
