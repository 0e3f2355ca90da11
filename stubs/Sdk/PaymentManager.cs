// Stand-in for the payment SDK (not the vendor's code). Billing answers unpaid: a real-money
// charge always reports failure; only a test's own call to PaySucceeds may make it succeed.
using UnityEngine;

public class PaymentManager
{
    public static readonly PaymentManager instance = new PaymentManager();

    public PaymentSdk paymentSdk = new PaymentSdk();

    /// <summary>What a real-money charge answers: false, unless a test's own call sets it.</summary>
    public bool PaySucceeds;

    /// <summary>The game's confirmation of a charge, registered by RegisterCostConfirmImpl.</summary>
    private OnCostCurrencyListener costListener;

    /// <summary>
    /// A real-money charge: the game's confirmation (when one is registered and still alive) asks
    /// the player first; a cancel is a failure, an OK goes to billing, which is not here and refuses.
    /// </summary>
    public void Pay(int chargeId, int money, CallBack_Void_B onResult)
    {
        Object owner = costListener as Object;
        if (costListener == null || (owner is Object && !owner))
        {
            Charge(chargeId, money, onResult);
            return;
        }
        costListener.OnCost(chargeId, 0, money, "本次购买需要支付" + money + "元，是否确认？", (bool ok) =>
        {
            if (ok)
            {
                Charge(chargeId, money, onResult);
            }
            else
            {
                Debug.Log("[PaymentSdk] charge " + chargeId + " (" + money + "): cancelled");
                onResult(false);
            }
        });
    }

    private void Charge(int chargeId, int money, CallBack_Void_B onResult)
    {
        Debug.Log("[PaymentSdk] charge " + chargeId + " (" + money + "): " + (PaySucceeds ? "paid" : "refused"));
        onResult(PaySucceeds);
    }

    public ChargeItem getChargeItem(int chargeId)
    {
        return new ChargeItem { money = ServerData.GetIntParam("chargeMoney" + chargeId, 0) };
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListener listener)
    {
        Debug.Log("[PaymentSdk] RegisterCostCurrencyCallback");
        costListener = listener;
    }
}

public class ChargeItem
{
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
