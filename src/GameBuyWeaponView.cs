/*
 * Offers a weapon during a race. SetBuyWeapon reads the weapon's name and its level 1 price id,
 * shows the pay kind, pauses the game and opens the view. A successful purchase selects the weapon
 * through Game_SelectWeapon. Every exit goes through Close, which closes the view, unpauses and
 * tells the game whether a purchase happened.
 */
using UnityEngine;

/// <summary>
/// 比赛中推荐购买武器：显示武器和价格，买下后马上装备攻击；关闭后比赛继续
/// </summary>
public class GameBuyWeaponView : BaseTweenView
{
    public UILabel weaponName;
    public UISprite paySprite;
    public UINum priceNum;
    public UILabel rmbLabel;

    private int weaponId;
    private int priceId;

    public void SetBuyWeapon(int weaponIdVal)
    {
        weaponId = weaponIdVal;
        weaponName.text = DataItemCenter.GetItem(weaponId).name;
        priceId = DataCenter.GetDataWeaponLevel(weaponId, 1).price;
        UILocalData.ShowPayKind(PayConfigManager.getPayConfig(priceId), paySprite, rmbLabel, priceNum);
        PortMgr.portGame.PauseManager_SetPause(true);
        ShowTweenInvoke();
    }

    public void OnClickBuy()
    {
        SDKBuy.instance.ItemBuy(weaponId, 1, priceId, OnBuy, PayPos.试用武器);
    }

    private void OnBuy(bool isSucceed)
    {
        if (isSucceed)
        {
            // The weapon count is raised here by one only when priceInMoney is 0 or less;
            // otherwise this callback adds nothing.
            if (PayConfigManager.getPayConfig(priceId).priceInMoney <= 0)
            {
                DataItemCenter.AddItemCount(weaponId, 1);
            }
            GameDataManager.setVal(G_DataType.Game_SelectWeapon, weaponId);
        }
        Close(isSucceed);
    }

    public void OnClickClose()
    {
        Close(false);
    }

    private void Close(bool isBuy)
    {
        UIManager.CloseView("GameBuyWeapon");
        PortMgr.portGame.PauseManager_SetPause(false);
        PortMgr.portGame.WeaponBuy(isBuy);
    }

    protected override void OnBack()
    {
        OnClickClose();
    }
}
