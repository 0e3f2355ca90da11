/// <summary>
/// 从主菜单打开、只有关闭按钮的界面（帮助HelpView、兑换ExchangeView、首充礼包FirstGiftView）：
/// 关闭时回到主菜单，主菜单还开着时保持原样
/// </summary>
public class MenuChildView : BaseTweenView
{
    public void OnClose()
    {
        UIManager.CloseView(name);
        UIManager.OpenView("MenuView", name);
    }

    protected override void OnBack()
    {
        OnClose();
    }
}
