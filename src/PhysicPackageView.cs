/*
 * Shows a recommendation popup for one item: it picks a page of artwork by item id and shows one
 * action button chosen by push type, then runs the purchase and close flows that follow.
 * PushAtStart and PushAtEnd set the push type and the isStar flag, and both call Refresh. Refresh
 * looks up the item, finds the matching PushPage in pageContent and redraws the buttons and
 * textures. Purchase clicks call SDKBuy.instance.ItemBuy with a callback, and a successful
 * callback updates item data and then closes through OnClickClose. When the hide tween ends,
 * HideTweenEnd closes the view by the name in PhysicalView.
 */
using UnityEngine;
using System.Collections.Generic;
public class PhysicPackageView : BaseTweenView {
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened view.
    /// </summary>
    public static PhysicPackageView instance;
    public static string PhysicalView = "PhysicPackageView";
    public GameObject buyButton;
    public GameObject testButton;
    public GameObject hardButton;
    public GameObject physicButton;

    public GameObject otherContent;
    public UITexture wordTexture;
    public UITexture itemTexture;
    public UISprite skillSprite;
    /// <summary>
    /// Searched in order by GetCurrentPage, so if two pages share an itemId the first one wins.
    /// </summary>
    public List<PushPage> pageContent;

    private Item pushItem;
    private PushPage currentPage;
    private PushType currentType;

    /// <summary>
    /// True after PushAtStart and false after PushAtEnd. For non-physic push types, OnClickClose
    /// uses it to choose between closing through LevelView and returning to the menu.
    /// </summary>
    private bool isStar;
    public GameObject foreverBtn;
    /// <summary>
    /// Written by OnclickBuy before BuyResult can run; BuyResult passes it to
    /// PayConfigManager.getPayConfig.
    /// </summary>
    private int buyPriceId;
    void Awake() {
        instance = this;
    }
    public void PushAtStart(int type, int itemId) {
        Debug.Log("push start type is" + type + "itemid is  " + itemId);
        if (type == 1) {
            Refresh(itemId, PushType.hardPush);
        } else {
            Refresh(itemId, PushType.hardPush);
        }
        // Set after Refresh, because Refresh does not read isStar.
        isStar = true;
    }

    /// <summary>
    /// A type of 1 maps to buyPush; any other value maps to testPush.
    /// </summary>
    public void PushAtEnd(int type, int itemId) {
        Debug.Log("push PushAtEnd type is" + type + "itemid is  " + itemId);
        if (type == 1) { 
            Refresh(itemId, PushType.buyPush);
        } else {
            Refresh(itemId, PushType.testPush);
        }
        isStar = false;
    }

    /// <summary>
    /// pushItem must be non-null for the page lookup. If no page matches, the buttons still
    /// refresh, but RefreshTexture only logs and keeps the previous artwork.
    /// </summary>
    public void Refresh(int itemId,PushType type) {
        pushItem = ItemManager.instance.GetItem(itemId);
        currentType = type;
        currentPage = GetCurrentPage(pushItem.itemId);
        RefreshPage();
    }
    private void Start() {
        ShowTweenInvoke();
    }
    private void RefreshPage() {
        RefreshButton();
        RefreshTexture();
    }

    private void RefreshTexture() {
        if (currentPage != null) {
            wordTexture.mainTexture = currentPage.world;
            // MakePixelPerfect sizes the widget from the texture already assigned, so it must
            // follow the assignment.
            wordTexture.MakePixelPerfect();
            itemTexture.mainTexture = currentPage.itemSprite;
            itemTexture.MakePixelPerfect();
            skillSprite.spriteName = currentPage.skillSpriteName;
        } else {
            Debug.Log("get conten error");
        }
    }

    private void RefreshButton() {
        // All four buttons are hidden first so that exactly one shows for a known type. An
        // out-of-range type leaves all of them hidden and logs an error.
        buyButton.SetActive(false);
        testButton.SetActive(false);
        hardButton.SetActive(false);
        physicButton.SetActive(false);

        switch (currentType) {
            case PushType.buyPush:
                buyButton.SetActive(true);
                break;

            case PushType.testPush:
                testButton.SetActive(true);
                break;

            case PushType.hardPush:
                hardButton.SetActive(true);
                break;

            case PushType.physicPush:
                physicButton.SetActive(true);
                break;

            default:
                Debug.LogError("your pushtype is out of range and is  " + currentType);
                break;
        }

        // otherContent is hidden only when Refresh was given physicPush.
        if (currentType == PushType.physicPush) {
            otherContent.SetActive(false);
        } else {
            otherContent.SetActive(true);
        }
    }

    private PushPage GetCurrentPage(int itemid) {
        foreach (PushPage page in pageContent) {
            if (page.itemId == itemid) {
                return page;
            }
        }
        Debug.LogError("cant find page and itemid is " + itemid);
        return null;
    }

    /// <summary>
    /// Runs when the hide animation finishes and closes the view by name.
    /// </summary>
    protected override void HideTweenEnd() {
        base.HideTweenEnd();
        UIManager.CloseView(PhysicalView);
    }


    /// <summary>
    /// The checks run in order: first a Count of 100 or more, then a Level of 2 or more; each shows
    /// an alert and stops. Otherwise the price is taken from the first entry in the buy list for
    /// item 240 whose count is 20, and stays 0 if none matches. For example, entries (20, 6) and
    /// (9999, 30) give a price of 6, and a purchase of 100 is then requested.
    /// </summary>
    public void OnClickFull(){
        Item physicalItem = DataItemCenter.GetItem(240);
        if (physicalItem.Count >= 100)
        {
            UIManager.instance.ShowAlertTip("体力值已满");
        }
        else if (physicalItem.Level >= 2)
        {
            UIManager.instance.ShowAlertTip("已拥有无限体力");
        }
        else
        {
            DataPropBuyVO[] unlimited = DataCenter.GetPropBuyLevelList(240);
            int price = 0;
            for (int i = 0; i < unlimited.Length; i++ )
            {
                if (unlimited[i].count == 20)
                {
                    price = unlimited[i].price;
                    break;
                }
            }
            SDKBuy.instance.ItemBuy(240, 100, price, ClickFullResult, PayPos.体力满);
        }
    }
    /// <summary>
    /// On success the count of item 240 is set to 100 and the view closes. On failure nothing
    /// happens and the view stays open.
    /// </summary>
    void ClickFullResult(bool isSuccess)
    {
        if (isSuccess)
        {
            Item physicalItem = ItemManager.instance.GetItem(240);
            DataItemCenter.SetItemCount(240, 100);
            OnClickClose();
        }
    }
    /// <summary>
    /// Unlike OnClickFull, there is no Count check here. The price comes from the entry whose count
    /// is 9999, and is 0 if none matches.
    /// </summary>
    public void OnClickForever(){
        Item physicalItem = DataItemCenter.GetItem(240);
        if (physicalItem.Level >= 2)
        {
            UIManager.instance.ShowAlertTip("已拥有无限体力");
        }
        else
        {
            DataPropBuyVO[] unlimited = DataCenter.GetPropBuyLevelList(240);
            int price = 0;
            for (int i = 0; i < unlimited.Length; i++)
            {
                if (unlimited[i].count == 9999)
                {
                    price = unlimited[i].price;
                    break;
                }
            }
            SDKBuy.instance.ItemBuy(240, 9999, price, ClickForverResult, PayPos.体力满);
        }
    }
    void ClickForverResult(bool isSuccess) {
        if (isSuccess)
        {
            PhysicalSystem.instance.SetFull();
            UIManager.instance.ShowAlertTip("购买成功, 已拥有无限体力");
            OnClickClose();
        }
    }
    /// <summary>
    /// HideTween starts the hide animation. For physicPush, LevelView's click type is reset when
    /// LevelView exists. Otherwise isStar picks the path: true closes through LevelView.instance
    /// with Start, which is not null-checked here, and false closes this view and loads the menu.
    /// </summary>
    public void OnClickClose() {
        HideTween();
        if (currentType == PushType.physicPush) {
            if (LevelView.instance != null)
                LevelView.instance.ClickType = LevelViewClickType.None;
            UIManager.CloseView(PhysicalView);
        } else {
            if (isStar)
            {
                LevelView.instance.CloseView(LevelViewClickType.Start);
            }
            else
            {
                UIManager.CloseView(PhysicalView);
                Loader.GotoMenu();
            }
        }
    }

    /// <summary>
    /// Records pushItem as a free trial in UILocalData and goes to the menu; this method does not
    /// close the view.
    /// </summary>
    public void OnClickTest() {
        UILocalData.isTryFree = true;
        UILocalData.TryItemId = pushItem.itemId;
        Loader.GotoMenu();
    }

    /// <summary>
    /// An item that is already owned skips payment: buyPriceId becomes 35 and BuyResult(true) runs
    /// directly. Otherwise the price comes from the item's level1 entry, read from role data when
    /// the item is tagged "avatar" and from snowboard data otherwise.
    /// </summary>
    public void OnclickBuy() {
        if (pushItem.Count > 0) {
            buyPriceId = 35;
            BuyResult(true);
            return;
        }
        bool isAvatar = DataItemCenter.CheckItemTag(pushItem.itemId, "avatar");
        int price;
        if (isAvatar) {
            int priceLevel1 = ((DataEquipVO)DataCenter.GetDataRole(pushItem.itemId)).level1Id;
            price = ((DataEquipLevelVO)DataCenter.GetDataRoleLevel(priceLevel1)).price;
        } else {
            int priceLevel1 = ((DataEquipVO)DataCenter.GetDataSnowboard(pushItem.itemId)).level1Id;
            price = ((DataEquipLevelVO)DataCenter.GetDataSnowboardLevel(priceLevel1)).price;
        }
        PayPos posId;
        // Only hardPush uses the first pay position; buyPush, testPush and physicPush all use the
        // second.
        if (currentType == PushType.hardPush) {
            posId = PayPos.推荐购买价格;
        } else {
            posId = PayPos.装备试玩推荐;
        }
        buyPriceId = price;
        SDKBuy.instance.ItemBuy(pushItem.itemId, 1, price, BuyResult, posId);
    }
    private void BuyResult(bool isSucceed)
    {
        if (isSucceed)
        {
            // The count is added here only when the pay config for buyPriceId has a priceInMoney
            // of 0 or less.
            if (PayConfigManager.getPayConfig(buyPriceId).priceInMoney <= 0)
            {
                DataItemCenter.AddItemCount(pushItem.itemId, 1);
            }

            // Snowboard is checked before avatar. An item with neither tag logs an error but still
            // gets the tip and the close.
            if (DataItemCenter.CheckItemTag(pushItem.itemId, "snowboard")) {
                GameDataManager.setVal(G_DataType.自动使用雪板选择, pushItem.itemId);
            } else if (DataItemCenter.CheckItemTag(pushItem.itemId, "avatar")) {
                GameDataManager.setVal(G_DataType.自动使用角色, pushItem.itemId);
            }else{
                Debug.LogError("pushItem.itemId is"+pushItem.itemId);
            }
            UIManager.instance.ShowAlertTip(pushItem.name + "+1");
            OnClickClose();
        }
    }

    public void OnClickHard() {
        OnClickClose();
    }

    /// <summary>
    /// Checks avatar before snowboard, the reverse of BuyResult. It calls HideTweenEnd directly,
    /// which closes the view, before OnClickClose.
    /// </summary>
    private void BuyItem() {
        int itemId = pushItem.itemId;
        ItemManager.instance.AddItem(itemId, 1);

        if (DataItemCenter.CheckItemTag(itemId, "avatar")) {
            GameDataManager.setVal(G_DataType.自动使用角色, itemId);
        } else if (DataItemCenter.CheckItemTag(itemId, "snowboard")) {
            GameDataManager.setVal(G_DataType.自动使用雪板选择, itemId);
        }

        HideTweenEnd();
        OnClickClose();
    }

    /// <summary>
    /// The back action follows the same close path as the close button.
    /// </summary>
    protected override void OnBack()
    {
        OnClickClose();
    }
}
/// <summary>
/// Serializable so pageContent can be filled in the Inspector. itemId is the key GetCurrentPage
/// matches; world feeds wordTexture, itemSprite feeds itemTexture, and skillSpriteName feeds
/// skillSprite.
/// </summary>
[System.Serializable]
public class PushPage {
    public int itemId;
    public Texture world;
    public Texture itemSprite;
    public string skillSpriteName;
}
