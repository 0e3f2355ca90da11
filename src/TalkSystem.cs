/// <summary>
/// 引导对话：提示小手按下和抬起的间隔，0时用界面自己的间隔
/// </summary>
public class TalkSystem
{
    public static readonly TalkSystem instance = new TalkSystem();

    /// <summary>
    /// The field default is 0, so the panel's own interval applies until something sets this.
    /// </summary>
    public float touchTime;
}
