// Stand-in for the payment SDK (not the vendor's code). Billing answers unpaid: a real-money
// charge always reports failure; only a test's own call to PaySucceeds may make it succeed.
using UnityEngine;

public class PaymentManager
{
    public static readonly PaymentManager instance = new PaymentManager();

    public PaymentSdk paymentSdk = new PaymentSdk();

    /// <summary>What a real-money charge answers: false, unless a test's own call sets it.</summary>
    public bool PaySucceeds;

    /// <summary>A real-money charge; there is no billing here, so it is refused.</summary>
    public void Pay(int chargeId, int money, CallBack_Void_B onResult)
    {
        Debug.Log("[PaymentSdk] charge " + chargeId + " (" + money + "): " + (PaySucceeds ? "paid" : "refused"));
        onResult(PaySucceeds);
    }

    public ChargeItem getChargeItem(int chargeId)
    {
        return new ChargeItem { id = chargeId, money = ServerData.GetIntParam("chargeMoney" + chargeId, 0) };
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListener listener)
    {
        Debug.Log("[PaymentSdk] RegisterCostCurrencyCallback");
    }
}

public class ChargeItem
{
    public int id;
    public int money;
}

public class PaymentSdk
{
    /// <summary>
    /// The SDK's music switch: the real one asks the player at launch; with no prompt here it
    /// answers the player's last choice, the game's saved volume.
    /// </summary>
    public bool isMusic()
    {
        return DataItemCenter.GetGameVolume() == 1;
    }

    public string getAbout()
    {
        return "客服电话：暂无";
    }

    public bool haveMoreGame()
    {
        return false;
    }

    public void startMoreGame()
    {
        Debug.Log("[PaymentSdk] startMoreGame");
    }
}

public interface OnCostCurrencyListener
{
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult);
}
