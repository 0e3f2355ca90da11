/// <summary>
/// 从主菜单打开、只有关闭按钮的界面（帮助HelpView、兑换ExchangeView、首充礼包FirstGiftView）：
/// 关闭时回到主菜单，主菜单还开着时保持原样；首充礼包也从关卡地图打开，那时回到地图并放开它的点击
/// </summary>
public class MenuChildView : BaseTweenView
{
    public void OnClose()
    {
        UIManager.CloseView(name);
        // With the level map open, only its click lock is released and the main menu is not
        // reopened. Otherwise MenuView opens with this view's name as the source.
        if (LevelView.instance != null)
            LevelView.instance.ClickType = LevelViewClickType.None;
        else
            UIManager.OpenView("MenuView", name);
    }

    protected override void OnBack()
    {
        OnClose();
    }
}
