/// <summary>
/// 付费按钮上的文字
/// </summary>
public enum ButtonType
{
    购买,
    升级,
    已满级,
    进阶,
    一键满级,
    立即领取,
    已领取,
    享受特权,
    永久获得,
}
