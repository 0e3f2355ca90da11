/// <summary>
/// 结算界面推送的一键满级，关闭后回到结算界面
/// </summary>
public class OneKeyOverView : OneKeyView
{
    /// <summary>
    /// The new field hides OneKeyView.instance, and the base Awake sets that field to this object
    /// too.
    /// </summary>
    public static new OneKeyOverView instance;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void initView(int id, int type)
    {
        // type is ignored, and the view is always treated as not opened from the activity screen.
        initView(id, false);
    }

    protected override void AfterClose()
    {
        EndVictoryView.instance.gameObject.SetActive(true);
    }
}
