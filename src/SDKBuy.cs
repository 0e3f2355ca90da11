/*
 * Routes every purchase through Pay, which looks up the price row, charges exactly one currency
 * and hands a success flag to a callback. The public ItemBuy overloads wrap that callback to grant
 * items or levels before passing the result on to the caller's handler.
 */
using UnityEngine;

/// <summary>
/// 购买结果回调
/// </summary>
public delegate void SDKBuyHandle(bool isSucceed);

/// <summary>
/// 按等级购买的方式
/// </summary>
public enum UpgradeType
{
    ONE_KEY_UPGRADE,
}

/// <summary>
/// 礼包id（礼包表pushGift的giftId）
/// </summary>
public static class BigGift
{
    /// <summary>
    /// Each id is a compile-time alias of a DataItemID constant, so both names always hold the same
    /// value.
    /// </summary>
    public const int OIL_GIFT = DataItemID.oilGift;
    public const int OIL_GIFT_FREE = DataItemID.oilFreeGift;
    public const int TIME_GIFT = DataItemID.timeGift;
    public const int TIME_GIFT_FREE = DataItemID.timeFreeGift;
    public const int SPEED_GIFT = DataItemID.speedGift;
    public const int SPEED_GIFT_FREE = DataItemID.speedFreeGift;
    public const int LITTLE_GIFT = DataItemID.littleGift;
    public const int BIG_GIFT = DataItemID.bigGift;
    public const int BIG_GIFT_DUI_ZHANG = DataItemID.gift_duizhang;
    public const int BIG_GIFT_XIA_WEI_YI = DataItemID.gift_xiaweiyi;
    public const int BIG_GIFT_XIAO_TOU = DataItemID.gift_xiaotou;
    public const int BIG_GIFT_SI_BA_DA = DataItemID.gift_sibada;
}

/// <summary>
/// 购买入口：按价格表用金币、钻石或碎片从背包里支付，人民币价格交给计费SDK
/// </summary>
public class SDKBuy
{
    public static readonly SDKBuy instance = new SDKBuy();

    /// <summary>
    /// 购买count个道具：用钱买的成功后由这里发放，用金币、钻石或碎片买的由调用方发放
    /// </summary>
    public void ItemBuy(int itemId, int count, int priceId, SDKBuyHandle handle, PayPos payPos)
    {
        Pay(priceId, payPos, (bool isSucceed) =>
        {
            // The && keeps the second lookup from running on failure. Success means Pay found a
            // row, so the lookup is not null here. Free prices and in-game currency prices skip
            // this grant.
            if (isSucceed && PayConfigManager.getPayConfig(priceId).priceInMoney > 0)
            {
                DataItemCenter.AddItemCount(itemId, count);
            }
            handle(isSucceed);
        });
    }

    /// <summary>
    /// 一键升级：道具直接升到level级
    /// </summary>
    public void ItemBuy(int itemId, int level, int priceId, UpgradeType upgradeType, SDKBuyHandle handle, PayPos payPos)
    {
        Pay(priceId, payPos, (bool isSucceed) =>
        {
            if (isSucceed)
            {
                // The level is set on success whichever currency paid for it.
                DataItemCenter.SetItemLevel(itemId, level);
            }
            handle(isSucceed);
        });
    }

    /// <summary>
    /// 购买礼包：只支付礼包的价格，礼包内容由调用方发放
    /// </summary>
    public void ItemBuy(int giftId, SDKBuyHandle handle, PayPos payPos)
    {
        Pay(DataCenter.GetGiftList(giftId).priceId, payPos, new CallBack_Void_B(handle));
    }

    private void Pay(int priceId, PayPos payPos, CallBack_Void_B onResult)
    {
        PayConfigItem price = PayConfigManager.getPayConfig(priceId);
        HowinLog.Log("SDKBuy", priceId, payPos);
        // 价格表里没有的价格id按购买失败回复
        if (price == null)
        {
            onResult(false);
        }
        else if (price.priceInMoney > 0)
        {
            // Money wins even when another column is also set: a row with priceInMoney 6 and
            // priceInCoin 100 goes only to PaymentManager.
            PaymentManager.instance.Pay(priceId, price.priceInMoney, onResult);
        }
        else if (price.priceInCoin > 0)
        {
            // The result of UseItem is passed straight through as the purchase result.
            onResult(DataItemCenter.UseItem(DataItemID.coin, price.priceInCoin));
        }
        else if (price.priceInDiamond > 0)
        {
            onResult(DataItemCenter.UseItem(DataItemID.diamond, price.priceInDiamond));
        }
        else if (price.priceInFragment > 0)
        {
            // Fragments are taken from the item named by buyInFragmentId rather than from a fixed
            // currency.
            onResult(DataItemCenter.UseItem(price.buyInFragmentId, price.priceInFragment));
        }
        else
        {
            // A row with every price at zero counts as a successful free purchase.
            onResult(true);
        }
    }
}
